// Jobs 1 and 2: the start, welcome, log in, the profile wizard, log out.
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests of the start flow that drive the host through ProgramRun: each test joins command
    /// sequences (the permission grants, the shared ToNamePage steps, the profile opening) into one
    /// script, runs the host on a device folder, and checks the screens printed by each "screen"
    /// command and the host's log. Screens are indexed in the order their "screen" commands appear
    /// in the script, so adding or removing one shifts the indexes the assertions use. One test
    /// starts the host three times on the same device folder, so what the first run saves decides
    /// where the later runs begin.
    /// </summary>
    public class StartTests
    {
        // The wizard's pages up to the name: gender chosen, then Next.
        private static readonly string[] ToNamePage =
        {
            "click _signUpButton", "wait 2", "click _gender/_maleButton", "click _genderFollow/_femaleButton", "click _nextButton", "wait 0.5"
        };

        // A photo in the gallery (8x6 pixels).
        private const string Photo8x6 =
            "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAY0lEQVR42g3JIQEAQQhFQZKgCbEh0Jvky5cCTYgNgSbR3dgxM9w4xjVklPGMNcwCD05wAwUVvGDjj8STk9xESSUv2fxDuDjiCokST6z+aLw5zW3UVPOa7T8GH85wBw01vGGHD8x/PnGPuaBxAAAAAElFTkSuQmCC";

        [Fact]
        public void FirstRunReachesWelcomeAndAsksForPermissions()
        {
            // With no permissions granted, the only screen shows Welcome with the Permission popup
            // still open.
            ProgramRun run = ProgramRun.Start("wait 3", "screen");
            Assert.Contains("== scene Welcome ==", run.LastScreen);
            Assert.Contains("popups: Permission", run.LastScreen);
        }

        [Fact]
        public void WithoutServerInitWarnsOfWeakConnectionAndOkReconnects()
        {
            var offline = new Dictionary<string, string> { ["GS_OFFLINE"] = "1" };
            // GS_OFFLINE keeps the server from answering; the screens at 14 and 16 seconds bound
            // when the weak-connection message appears, and OK must close it and log a reconnect.
            ProgramRun run = ProgramRun.Start(ProgramRun.NewDevice(), offline, "wait 14", "screen", "wait 2", "screen", "click _okeButton", "wait 1", "screen");
            Assert.Contains("== scene Init ==", run.Screens[0]);
            Assert.DoesNotContain("Weak Internet Connection", run.Screens[0]);
            Assert.Contains("\"Weak Internet Connection\"", run.Screens[1]);
            Assert.Contains("GameSparks reconnect", run.Log);
            Assert.Contains("popups: none", run.Screens[2]);
        }

        [Fact]
        public void NewPlayerMakesProfileThenSavedLoginGoesHomeAndLogoutAsksToLogInAgain()
        {
            string device = ProgramRun.NewDevice();
            var gallery = new Dictionary<string, string> { ["GALLERY_IMAGE"] = ProgramRun.GalleryPhoto(Photo8x6) };
            // Screen 0 is Login after the grants; screen 1 follows the two-letter name "Al", one
            // short of the three the message asks for; the last is the profile after the wizard
            // ends.
            ProgramRun first = ProgramRun.Start(device, gallery, ProgramRun.Script(ProgramRun.GrantPermissions, new[] { "screen" }, ToNamePage, new[]
            {
                "type displayName_txt Al", "type ageField 25", "click _nextButton", "wait 0.5", "screen",
                "type displayName_txt Alice", "click _nextButton", "wait 0.5",
                "click Photo0/_pickButton", "wait 1", "click _nextButton", "wait 0.5",
                "type _aboutText I like films.", "click _nextButton", "wait 0.5",
                "click Interest2/toggle", "click _nextButton", "wait 2"
            }, ProgramRun.OpenProfile, new[] { "screen" }));
            Assert.Contains("== scene Login ==", first.Screens[0]);
            Assert.Contains("\"Your username must be bettween 3 and 20 characters long.\"", first.Screens[1]);
            Assert.Contains("NamePage/displayName_txt", first.Screens[1]);
            // The age typed beside the refused name is kept, and the male gender button is sent as
            // 1; the check also fixes the order of the sent fields.
            Assert.Contains("\"displayName\":\"Alice\",\"gender\":1,\"age\":25,\"about\":\"I like films.\"", first.Log);
            Assert.Contains("== scene Home ==", first.LastScreen);
            Assert.Contains("nameTxt \"Alice\"", first.LastScreen);

            // The same device folder with no settings: Start still removes the inherited server
            // and sign-in variables, so reaching Home rests on the login saved by the first run.
            ProgramRun second = ProgramRun.Start(device, new Dictionary<string, string>(), ProgramRun.Script(
                new[] { "wait 3", "screen" }, ProgramRun.OpenProfile, new[] { "click btnLogout", "wait 1", "screen" }));
            Assert.Contains("== scene Home ==", second.Screens[0]);
            Assert.Contains("== scene Login ==", second.LastScreen);

            // A fresh start after logout stays on Login without a device authentication request,
            // so the logout is kept on the device.
            ProgramRun third = ProgramRun.Start(device, new Dictionary<string, string>(), "wait 3", "screen");
            Assert.Contains("== scene Login ==", third.LastScreen);
            Assert.DoesNotContain("DeviceAuthenticationRequest", third.Log);
        }

        [Fact]
        public void WizardStopsWithoutGenderForAnUnderAgePlayerAndWithoutMainPhotoAndItsCloseLogsOut()
        {
            // The age field takes digits only: "1x7" is typed as 17.
            ProgramRun run = ProgramRun.Start(ProgramRun.GrantPermissions.Concat(new[] { "click _signUpButton", "wait 2", "click _nextButton", "wait 0.5", "screen" })
                .Concat(ToNamePage.Skip(2)).Concat(new[]
            {
                "type displayName_txt Alice", "type ageField 1x7", "click _nextButton", "wait 0.5", "screen",
                "click _okeButton", "type ageField 30", "click _nextButton", "wait 0.5",
                "click Photo0/_pickButton", "wait 1", "click _nextButton", "wait 0.5", "screen",
                "click _closeButton", "wait 1", "screen"
            }).ToArray());
            // ToNamePage.Skip(2) drops the sign-up click and wait, since the gender page is
            // already open after the refused Next. "1x7" becomes 17, under age, so a warning
            // shows; no gallery image is set, so the photo pick returns nothing and the avatar is
            // demanded.
            Assert.Contains("\"Please choose gender.\"", run.Screens[0]);
            Assert.Contains("GenderPage/_gender/_maleButton [toggle off]", run.Screens[0]);
            Assert.Contains("Warning !!!", run.Screens[1]);
            Assert.Contains("NamePage/ageField [input] \"17\"", run.Screens[1]);
            Assert.Contains("NativeGallery: \"Select a PNG image\" (image/png) picked nothing", run.Log);
            Assert.Contains("\"Please select the avatar.\"", run.Screens[2]);
            Assert.Contains("PhotoPage/Photo0/_pickButton", run.Screens[2]);
            Assert.Contains("== scene Login ==", run.LastScreen);
        }

        // Back while the next page still slides in: the page left is shown again, and stays.
        [Fact]
        public void WizardBackRightAfterNextShowsThePageLeft()
        {
            // Take(5) ends right after the Next click and drops its wait, so Back arrives while
            // the name page is still sliding in.
            ProgramRun run = ProgramRun.Start(ProgramRun.Script(ProgramRun.GrantPermissions, ToNamePage.Take(5), new[] { "click _backButton", "wait 1", "screen" }));

            Assert.Contains("GenderPage/_gender/_maleButton [toggle on]", run.LastScreen);
            Assert.DoesNotContain("NamePage/", run.LastScreen);
        }

        [Fact]
        public void LoginOpensTermsAndPolicyAndSignsInWithFacebook()
        {
            var facebook = new Dictionary<string, string> { ["FACEBOOK_USER_ID"] = "fb_alice" };
            // Terms and policy each log an OpenURL; with a Facebook user id set, the connect
            // request goes out and the new player lands on UpdateInfo.
            ProgramRun run = ProgramRun.Start(ProgramRun.NewDevice(), facebook, ProgramRun.GrantPermissions.Concat(new[]
            {
                "click _termsButton", "click _policyButton", "click _loginFacebookButton", "wait 2", "screen"
            }).ToArray());
            Assert.Contains("OpenURL: http://zalvevik.com/index.php/term-of-service/", run.Log);
            Assert.Contains("OpenURL: http://zalvevik.com/index.php/policy/", run.Log);
            Assert.Contains("\"@class\":\".FacebookConnectRequest\"", run.Log);
            Assert.Contains("== scene UpdateInfo ==", run.LastScreen);
        }

        [Fact]
        public void CancelledFacebookSignInShowsLoginErrorOnLogin()
        {
            // Start removes FACEBOOK_USER_ID from the inherited environment, so the sign-in is
            // cancelled and no connect request is sent.
            ProgramRun run = ProgramRun.Start(ProgramRun.GrantPermissions.Concat(new[] { "click _loginFacebookButton", "wait 1", "screen" }).ToArray());
            Assert.DoesNotContain("FacebookConnectRequest", run.Log);
            Assert.Contains("\"Login error!\"", run.LastScreen);
            Assert.Contains("== scene Login ==", run.LastScreen);
        }
    }
}
