namespace StateMachines
{
    internal static class UserConfigWriter
    {
        internal static void CreateConfigEntry(LanriNor.Server.UserData.ConfigsController _, string key, string user, string contentType, string data, Microsoft.FSharp.Core.Unit unitVar0)
        {
            var userData = new LanriNor.Data.Web.UserData
            {
                Label = key,
                Data = data,
                ContentType = contentType,
                CreatedBy = user,
                CreatedTime = System.DateTime.Now,
                UpdatedBy = user,
                UpdatedTime = System.DateTime.Now
            };
            var e1 = _.db.UserDatas.Add(userData);
            return;
        }

        internal static void CreateUserConfigEntry(LanriNor.Server.UserData.ConfigsController _, string key, string user, string contentType, string data, Microsoft.FSharp.Core.Unit unitVar0)
        {
            var userData = new LanriNor.Data.Web.UserData
            {
                Label = key,
                Data = data,
                UserId = user,
                ContentType = contentType,
                CreatedBy = user,
                CreatedTime = System.DateTime.Now,
                UpdatedBy = user,
                UpdatedTime = System.DateTime.Now
            };
            var e1 = _.db.UserDatas.Add(userData);
            return;
        }
    }
}
