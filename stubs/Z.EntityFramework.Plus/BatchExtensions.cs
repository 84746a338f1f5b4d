// Stand-in for Z.EntityFramework.Plus's batch operations (not served here), in the call shape the
// server uses: query.DeleteAsync() and query.UpdateAsync(x => new T { A = ..., B = ... }). Both run
// as one statement in the database through EF Core's ExecuteDeleteAsync/ExecuteUpdateAsync; the
// member assignments of the update expression become the properties set, their values may read
// the row being updated.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace Z.EntityFramework.Plus
{
    public static class BatchExtensions
    {
        public static Task<int> DeleteAsync<T>(this IQueryable<T> query, CancellationToken cancellationToken = default)
            where T : class =>
            query.ExecuteDeleteAsync(cancellationToken);

        public static Task<int> UpdateAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory, CancellationToken cancellationToken = default)
            where T : class
        {
            if (updateFactory.Body is not MemberInitExpression init)
                throw new ArgumentException("The update must be written as x => new T { Property = value, ... }", nameof(updateFactory));
            var row = updateFactory.Parameters[0];
            return query.ExecuteUpdateAsync(setters =>
            {
                foreach (var binding in init.Bindings)
                {
                    if (binding is not MemberAssignment assignment)
                        throw new ArgumentException("Only property assignments can be updated: " + binding, nameof(updateFactory));
                    var type = assignment.Member is PropertyInfo p ? p.PropertyType : ((FieldInfo)assignment.Member).FieldType;
                    SetPropertyMethod.MakeGenericMethod(typeof(T), type)
                        .Invoke(null, new object[] { setters, row, assignment });
                }
            }, cancellationToken);
        }

        static readonly MethodInfo SetPropertyMethod =
            typeof(BatchExtensions).GetMethod(nameof(SetProperty), BindingFlags.NonPublic | BindingFlags.Static);

        static void SetProperty<T, TProperty>(UpdateSettersBuilder<T> setters, ParameterExpression row, MemberAssignment assignment)
            where T : class
        {
            var property = Expression.Lambda<Func<T, TProperty>>(Expression.MakeMemberAccess(row, assignment.Member), row);
            var body = assignment.Expression.Type == typeof(TProperty)
                ? assignment.Expression
                : Expression.Convert(assignment.Expression, typeof(TProperty));
            var value = Expression.Lambda<Func<T, TProperty>>(body, row);
            setters.SetProperty(property, value);
        }
    }
}
