/*
 * Covers signing in through the browser: a good sign-in, an error from the sign-in page, the
 * warning about an older system version, and a failed wait for the browser's reply. Tests that
 * need other service behaviour start their own Service with arguments, which leaves
 * Session.Connect to sign in again later.
 */
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace MSProjectCore.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInThroughTheBrowserConnectsWithTheIssuedTokenAndFillsTheLog()
        {
            ServiceManager.Current.CanceledConnect = true;
            var service = Ui.Run(() => ServiceManager.Current.Service, Session.SignIn(Session.Main.Address, log: true));

            Assert.NotNull(service);
            // The proxy's URL is the service address plus the fixed exchange path.
            Assert.Equal(Session.Main.Address + "/components/services/MSProjectexchange.asmx", service.Url);
            Assert.True(service.CheckService());
            // SSL 3 must not be among the enabled protocols after signing in.
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
            Assert.Empty(Ui.Messages);
            Form log = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "LogForm");
            Assert.Contains("Токен получен", Ui.Get<TextBox>(log, "textBox1").Text);
            // Closed through Ui.Run because the form belongs to the UI thread.
            Ui.Run(() => log.Close());
        }

        [Fact]
        public void AnErrorFromTheSignInPageIsShownAndTheJobStops()
        {
            // Started with a different client id, so the sign-in page answers with an error.
            using (Service service = new Service("--clientId OtherClient"))
            {
                ServiceManager.Current.CanceledConnect = true;
                var proxy = Ui.Run(() => ServiceManager.Current.Service, Session.SignIn(service.Address), Ui.Message());

                Assert.Null(proxy);
                Assert.Equal(new[] { "Вход для приложения «MSProjectPlugin» не разрешён." }, Ui.Messages);
            }
        }

        [Theory]
        [InlineData("3.00.0001", true)]
        [InlineData("5.0.1", false)]
        public void AnOlderSystemVersionIsWarnedAbout(string version, bool warned)
        {
            string seed = System.IO.Path.GetFullPath("seed-" + version + ".json");
            // Copies the service's seed with its version replaced, so the service reports the
            // version under test.
            System.IO.File.WriteAllText(seed, System.IO.File.ReadAllText(System.IO.Path.Combine(Session.Root, "stubs", "ExchangeService", "seed.json")).Replace("4.00.5600", version));
            using (Service service = new Service("--seed " + seed))
            {
                ServiceManager.Current.CanceledConnect = true;
                // The message step is kept only when a warning is expected; an unscripted message
                // box would fail the run.
                var steps = new[] { Session.SignIn(service.Address), Ui.Message() }.Take(warned ? 2 : 1).ToArray();
                var proxy = Ui.Run(() => ServiceManager.Current.Service, steps);

                Assert.NotNull(proxy);
                Assert.Equal(warned ? 1 : 0, Ui.Messages.Count(m => m.Contains("(" + version + ")")));
            }
        }

        [Fact]
        public async Task AFailedWaitForTheBrowserEndsWithItsOwnError()
        {
            var failed = Task.FromException<HttpListenerContext>(new HttpListenerException(5, "Access denied"));

            // The token is never cancelled, so the faulted task's own exception must come through
            // instead of a cancellation.
            await Assert.ThrowsAsync<HttpListenerException>(() => failed.AsCancellable(new CancellationTokenSource().Token));
        }
    }
}
