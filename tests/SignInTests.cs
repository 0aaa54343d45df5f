using System.Linq;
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
            Assert.Equal(Session.Main.Address + "/components/services/MSProjectexchange.asmx", service.Url);
            Assert.True(service.CheckService());
            Assert.Empty(Ui.Messages);
            Form log = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "LogForm");
            Assert.Contains("Токен получен", Ui.Get<TextBox>(log, "textBox1").Text);
            Ui.Run(() => log.Close());
        }

        [Fact]
        public void AnErrorFromTheSignInPageIsShownAndTheJobStops()
        {
            using (Service service = new Service("--clientId OtherClient"))
            {
                ServiceManager.Current.CanceledConnect = true;
                var proxy = Ui.Run(() => ServiceManager.Current.Service, Session.SignIn(service.Address), Ui.Message());

                Assert.Null(proxy);
                Assert.Equal(new[] { "Вход для приложения «MSProjectPlugin» не разрешён." }, Ui.Messages);
            }
        }

        [Fact]
        public void AnOlderSystemVersionIsWarnedAbout()
        {
            string seed = System.IO.Path.GetFullPath("old-seed.json");
            System.IO.File.WriteAllText(seed, System.IO.File.ReadAllText(System.IO.Path.Combine(Session.Root, "stubs", "ExchangeService", "seed.json")).Replace("4.00.5600", "3.00.0001"));
            using (Service service = new Service("--seed " + seed))
            {
                ServiceManager.Current.CanceledConnect = true;
                var proxy = Ui.Run(() => ServiceManager.Current.Service, Session.SignIn(service.Address), Ui.Message());

                Assert.NotNull(proxy);
                Assert.Contains("(3.00.0001)", Ui.Messages.Single());
            }
        }
    }
}
