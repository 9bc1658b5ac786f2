/*
 * These end-to-end tests cover registration, sign-in and password change through the running
 * site's forms. Each test makes a fresh user name, so tests sharing the one site never collide on
 * accounts.
 */
using Xunit;

[Collection("site")]
public class AccountTests(Site site) {
    [Fact]
    public async Task RegisterCreatesTheAccountOnce() {
        string user = Browser.NewUser();
        Assert.Contains("Your membership request has been received.", await new Browser(site).Register(user, "secret!1"));
        // The second sign-up with the same name must come back with the duplicate-name message,
        // proving the first one stored the account.
        Assert.Contains("Please enter a different user name.", await new Browser(site).Register(user, "secret!1"));
    }

    [Fact]
    public async Task RegisterRefusesMismatchedPasswords() {
        // Post fills the inputs whose names end in $Password and $ConfirmPassword, so the two
        // different values reach the wizard as typed.
        string html = await new Browser(site).Post("register.aspx", ("UserName", Browser.NewUser()), ("Password", "secret!1"), ("ConfirmPassword", "secret!2"), ("Email", "a@example.test"));
        Assert.Contains("The Password and Confirmation Password must match.", html);
        Assert.DoesNotContain("Your membership request has been received.", html);
    }

    [Fact]
    public async Task SignInNeedsTheRightPassword() {
        string user = Browser.NewUser();
        await new Browser(site).Register(user, "secret!1");
        // A new Browser for each attempt starts without cookies, so the right password is judged
        // on its own and not on an earlier sign-in.
        Assert.False(await new Browser(site).SignIn(user, "wrong!1"));
        Assert.True(await new Browser(site).SignIn(user, "secret!1"));
    }

    [Fact]
    public async Task ChangedPasswordReplacesTheOldOne() {
        string user = Browser.NewUser();
        // One browser keeps the sign-in cookie for the change-password posts; anonymous visitors
        // are sent to sign-in instead.
        var browser = new Browser(site);
        await browser.Register(user, "secret!1");
        await browser.SignIn(user, "secret!1");
        Assert.Contains("Password incorrect or New Password invalid.", await browser.Post("changepassword.aspx", ("CurrentPassword", "wrong!1"), ("NewPassword", "changed!2"), ("ConfirmNewPassword", "changed!2")));
        Assert.Contains("Your password has been changed!", await browser.Post("changepassword.aspx", ("CurrentPassword", "secret!1"), ("NewPassword", "changed!2"), ("ConfirmNewPassword", "changed!2")));
        // Fresh browsers check the store itself: the old password now fails and the new one works.
        Assert.False(await new Browser(site).SignIn(user, "secret!1"));
        Assert.True(await new Browser(site).SignIn(user, "changed!2"));
    }
}
