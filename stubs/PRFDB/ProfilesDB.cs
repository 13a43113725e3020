// Stand-in for PRFDB, the platform's profile service, which is not here. The ownership check stays in
// force: no app counts as owned. The signed-in user is not banned.
namespace PRFDB
{
    public static class ProfilesDB
    {
        public static bool CheckAppIDOwned(string appId)
        {
            return false;
        }

        public static User GetLoginedUser()
        {
            return new User();
        }
    }

    public class User
    {
        public bool IsBanned => false;
    }
}
