using System.Collections.Generic;

namespace GameActions
{
    /// <summary>
    /// Keeps the user's Facebook name on the server in step with Facebook.
    /// </summary>
    public class FacebookActions
    {
        public static void UpdateGameWithMyFacebookName(UserData userData)
        {
            string facebookName = FacebookAccess.FacebookManager.UserName;
            if (!string.IsNullOrEmpty(facebookName) && facebookName != userData.Name)
            {
                userData.Name = facebookName;
                Persistence.User.SetAttributes(userData, new List<string>() { "Name" }, null);
            }
        }
    }
}
