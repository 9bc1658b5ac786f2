// Stand-in for the site's membership store: a membership provider that keeps its users in memory.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Web.Security;

namespace Stubs {
    public class MembershipStore : MembershipProvider {
        class Account { public string Email, Password; }

        static readonly ConcurrentDictionary<string, Account> accounts = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

        public override int MinRequiredPasswordLength => 7;
        public override int MinRequiredNonAlphanumericCharacters => 1;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool EnablePasswordReset => true;
        public override bool EnablePasswordRetrieval => false;

        /// <summary>
        /// This stub ignores passwordQuestion, passwordAnswer, isApproved and providerUserKey, and
        /// GetUser reports every account as approved; MembershipProvider's contract has isApproved
        /// decide that.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) {
            if (password.Length < MinRequiredPasswordLength || password.Count(c => !char.IsLetterOrDigit(c)) < MinRequiredNonAlphanumericCharacters)
                status = MembershipCreateStatus.InvalidPassword;
            else if (!accounts.TryAdd(username, new Account { Email = email, Password = password }))
                status = MembershipCreateStatus.DuplicateUserName;
            else
                status = MembershipCreateStatus.Success;
            return status == MembershipCreateStatus.Success ? GetUser(username, false) : null;
        }

        public override bool ValidateUser(string username, string password) =>
            accounts.TryGetValue(username, out Account account) && account.Password == password;

        public override bool ChangePassword(string username, string oldPassword, string newPassword) {
            if (!ValidateUser(username, oldPassword))
                return false;
            accounts[username].Password = newPassword;
            return true;
        }

        public override string ResetPassword(string username, string answer) {
            if (!accounts.TryGetValue(username, out Account account))
                throw new MembershipPasswordException("Unknown user.");
            string password;
            do // Request validation refuses a sign-in form whose password holds '<' or '&'.
                password = Membership.GeneratePassword(MinRequiredPasswordLength + 3, MinRequiredNonAlphanumericCharacters);
            while (password.IndexOfAny(new[] { '<', '&' }) >= 0);
            return account.Password = password;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline) {
            if (!accounts.TryGetValue(username, out Account account))
                return null;
            DateTime now = DateTime.Now;
            // Every date here is the time of the call, and the user is never locked out, where a
            // stored provider reports the account's recorded dates.
            return new MembershipUser(Name, username, username, account.Email, null, null, true, false, now, now, now, now, DateTime.MinValue);
        }

        /// <summary>
        /// From here on, each member throws NotSupportedException in this stub, where a working
        /// provider answers.
        /// </summary>
        public override string ApplicationName { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int MaxInvalidPasswordAttempts => throw new NotSupportedException();
        public override int PasswordAttemptWindow => throw new NotSupportedException();
        public override MembershipPasswordFormat PasswordFormat => throw new NotSupportedException();
        public override string PasswordStrengthRegularExpression => throw new NotSupportedException();
        public override bool RequiresUniqueEmail => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
    }
}
