// Stand-in for the social network's web server, which is not here: signing up, confirming an
// account by the codes the site would send by SMS or mail (kept on the user's record), signing in,
// recovering a password and ending a session or an account.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static string NewCode() => Random.Shared.Next(100000, 1000000).ToString();

        private static JObject Session(Call c, Dictionary<string, string> user) =>
            Ok(new JObject { ["access_token"] = c.Store.NewSession(user["id"]), ["user_id"] = user["id"] });

        private static JObject CreateAccount(Call c)
        {
            if (string.IsNullOrEmpty(c.Field("username")) || string.IsNullOrEmpty(c.Field("password")))
                return Error(400, "Username and password are required");
            if (c.Field("password") != c.Field("confirm_password"))
                return Error(400, "Passwords don't match");
            if (c.Store.Find("users", "username", c.Field("username")) != null || c.Store.Find("users", "email", c.Field("email")) != null)
                return Error(400, "Username or email is taken");

            var user = c.Store.Add("users", c.Form);
            user["active"] = "0";
            user["sms_code"] = NewCode();
            user["email_code"] = NewCode();
            return Ok(new JObject { ["user_id"] = user["id"], ["message"] = "Confirm the account with the code sent" });
        }

        private static JObject Confirm(Call c, Dictionary<string, string> user, string codeField)
        {
            if (user == null || !user.TryGetValue(codeField, out var code) || code != c.Field("code"))
                return Error(400, "Wrong code");

            user.Remove(codeField);
            user["active"] = "1";
            return Session(c, user);
        }

        private static JObject Login(Call c)
        {
            var user = c.Store.Find("users", "username", c.Field("username"));
            if (user == null || user["password"] != c.Field("password"))
                return Error(400, "Wrong username or password");
            if (user["active"] != "1")
                return Ok(new JObject { ["access_token"] = "resend_email", ["user_id"] = user["id"], ["message"] = "Confirm the account first" });
            if (user.TryGetValue("two_factor", out var twoFactor) && twoFactor == "1")
            {
                user["two_factor_code"] = NewCode();
                return Ok(new JObject { ["user_id"] = user["id"] });
            }

            return Session(c, user);
        }

        // A stand-in for the providers' sign-in services too: any provider's token signs its user in.
        private static JObject LoginSocial(Call c)
        {
            if (string.IsNullOrEmpty(c.Field("provider")) || string.IsNullOrEmpty(c.Field("access_token")))
                return Error(400, "Provider and token are required");

            var social = c.Field("provider") + ":" + c.Field("access_token");
            var user = c.Store.Find("users", "social_login", social)
                       ?? c.Store.Add("users", new Dictionary<string, string> { ["social_login"] = social, ["username"] = c.Field("provider") + "-" + c.Store.All("users").Count, ["active"] = "1" });
            return Session(c, user);
        }

        private static JObject ResetPasswordEmail(Call c)
        {
            var user = c.Store.Find("users", "email", c.Field("email"));
            if (user == null)
                return Error(400, "Unknown email");

            user["reset_code"] = NewCode();
            return Message("The code to reset the password was sent");
        }

        private static JObject ResetPassword(Call c)
        {
            var user = c.Store.Find("users", "email", c.Field("email"));
            if (user == null || !user.TryGetValue("reset_code", out var code) || code != c.Field("code") || string.IsNullOrEmpty(c.Field("newPassword")))
                return Error(400, "Wrong email or code");

            user.Remove("reset_code");
            user["password"] = c.Field("newPassword");
            return Message("The password was changed");
        }

        private static JObject IsUserActive(Call c)
        {
            var user = c.Store.Find("users", "id", c.Field("isUserActive"));
            if (user == null)
                return Error(400, "Unknown user");

            return user["active"] == "1" ? Message("active") : Error(400, "The user is not active");
        }

        private static JObject DeleteUser(Call c)
        {
            var user = c.Store.Find("users", "id", c.UserId);
            if (user["password"] != c.Field("password"))
                return Error(400, "Wrong password");

            c.Store.Remove("users", user);
            c.Store.EndSessions(s => s.Value == user["id"]);
            return Message("The account was deleted");
        }
    }
}
