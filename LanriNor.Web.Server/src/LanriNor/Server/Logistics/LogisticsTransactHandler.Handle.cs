using System;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Server.Logistics.LogisticsTransaction;
using StateMachines;

namespace LanriNor.Server.Logistics
{
    /// <summary>
    /// The handling half of LogisticsTransactHandler: books the client's actions one after the
    /// other as the signed-in user, inside one database transaction unless the request says
    /// otherwise; the first failure stops the batch (and undoes it) and is answered with its
    /// message, else the answer carries the transaction id.
    /// </summary>
    public partial class LogisticsTransactHandler
    {
        public LogisticsTransactHandler(I18n i18n, IHttpContextAccessor httpContextAccessor, WTDataContext db, IConfiguration config)
        {
            this.i18n = i18n;
            this.httpContextAccessor = httpContextAccessor;
            this.db = db;
            this.config = config;
        }

        public async Task<LanriNor.Share.LogisticsTransaction.TransactResult> Handle(LogisticsTransact request, CancellationToken cancellationToken)
        {
            var user = Auth.GetUser(httpContextAccessor.HttpContext) ?? new UserInfo<int, string, string[], string[]>(0, null, Array.Empty<string>(), Array.Empty<string>());
            var flow = TransactFlowFactory.BuildTransactFlow(this, user, config);
            var message = new TransactFlowFactory.ErrorMessageMapper(i18n);
            using var transaction = request.UseTransaction ? await db.Database.BeginTransactionAsync(cancellationToken) : null;
            var answer = new LanriNor.Share.LogisticsTransaction.TransactResult(null, null);
            foreach (var dto in request.Actions)
            {
                var action = Dtos.UnValidatedActionDto.toDomain(dto);
                var booked = action.IsError ? FSharpResult<int, LogisticsTransaction.Domain.TrasactError>.NewError(action.ErrorValue) : await flow.Invoke(action.ResultValue);
                var result = booked.IsOk ? FSharpResult<int, string>.NewOk(booked.ResultValue) : FSharpResult<int, string>.NewError(message.Invoke(booked.ErrorValue));
                answer = new TransactFlowFactory.TransactResultMapper(dto, dto.Tid).Invoke(result);
                if (result.IsError)
                    return answer;
            }
            if (transaction != null)
                await transaction.CommitAsync(cancellationToken);
            return answer;
        }
    }
}
