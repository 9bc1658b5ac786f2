/*
 * These tests cover password recovery: a new password is mailed and replaces the old one, and an
 * unknown name sends no mail. The mail files are read from the site's mail folder.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class RecoveryTests(Site site) {
    [Fact]
    public async Task RecoveryMailsANewPassword() {
        string user = Browser.NewUser();
        await new Browser(site).Register(user, "secret!1");
        Assert.Contains("Your password has been sent to you.", await new Browser(site).Post("passwordrecovery.aspx", ("UserName", user)));
        // The mail is picked by its To header; Single fails when none or more than one match, and
        // the unique user name keeps it to one.
        string mail = Directory.GetFiles(site.MailDir).Select(File.ReadAllText).Single(mail => mail.Contains($"To: {user}@example.test"));
        // The new password is the run of non-space characters after "Password: " in the mail body.
        Assert.True(await new Browser(site).SignIn(user, Regex.Match(mail, @"Password: (\S+)").Groups[1].Value));
        Assert.False(await new Browser(site).SignIn(user, "secret!1"));
    }

    [Fact]
    public async Task RecoveryOfAnUnknownUserFailsWithoutMail() {
        int mails = Directory.GetFiles(site.MailDir).Length;
        Assert.Contains("We were unable to access your information.", await new Browser(site).Post("passwordrecovery.aspx", ("UserName", "nobody")));
        // The file count is compared before and after, which holds only while no other test mails
        // in between.
        Assert.Equal(mails, Directory.GetFiles(site.MailDir).Length);
    }
}
