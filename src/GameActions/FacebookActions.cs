using System;

namespace GameActions
{
    /// <summary>
    /// Keeps the user's Facebook name on the server in step with Facebook.
    /// </summary>
    public class FacebookActions
    {
        public static void UpdateGameWithMyFacebookName(UserData userData)
        {
            throw new NotImplementedException();
        }
    }
}
