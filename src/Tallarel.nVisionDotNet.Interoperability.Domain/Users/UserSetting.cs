/*
 * A key/value setting stored per user id. SetValue replaces Value in place, with no check and no
 * event, and the public constructor sets all three properties.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users
{
    public class UserSetting : IEntity
    {

        #region EF constructors
        private UserSetting() { }
        public UserSetting(int userId, string key, string value)
        {
            UserId = userId;
            Key = key;
            Value = value;
        }
        #endregion

        public int UserId { get; private set; }

        public string Key { get; private set; }

        public string Value { get; private set; }





        public void SetValue(string value)
        {
            Value = value;
        }
    }
}
