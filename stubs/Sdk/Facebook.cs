// Stand-in for the Facebook SDK's sign-in: nobody signs in with Facebook here, so it has no user.
namespace FacebookAccess
{
    public static class FacebookManager
    {
        /// <summary>
        /// The signed-in user's Facebook name; null, as no user is signed in.
        /// </summary>
        public static string UserName
        {
            get { return null; }
        }
    }
}
