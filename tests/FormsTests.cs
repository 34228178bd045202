/*
 * UI tests drive a shown Form1 through its named controls: they type into the zip box, click
 * buttons and read back label text and the error provider's message. Each test gets its own form,
 * and web requests are sent through a local proxy on port 8089. Dispose closes every open form,
 * radar windows included, so no window outlives its test. Reflection reaches the private error
 * provider field and the protected OnKeyUp. One test briefly points the proxy at a throwaway
 * listener that serves a non-RSS page, then at a port with nothing listening.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace WeatherFetcher.Tests
{
    // One class on purpose: forms made on parallel test threads crash the test host under Mono.
    // The stand-in from stubs/ must be running on 127.0.0.1:8089.
    public class FormsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so each test starts from a
        /// fresh form.
        /// </summary>
        private readonly Form1 form = new Form1();

        public FormsTests()
        {
            // DefaultWebProxy is static, so setting it here also undoes the change made by the
            // test that points it at a throwaway listener.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8089");
            form.Show();
        }

        public void Dispose()
        {
            // The forms are copied to a list first because closing a form removes it from
            // Application.OpenForms during enumeration.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Close();
        }

        private T Find<T>(Form owner, string name) where T : Control
        {
            // The search covers all nested controls, and Single throws if the name matches no
            // control or more than one.
            return (T)owner.Controls.Find(name, true).Single();
        }

        private string Text(string name) { return Find<Control>(form, name).Text; }

        private string Error()
        {
            // GetError returns an empty string when no message is set on the box, which is what
            // the tests compare against.
            var provider = (ErrorProvider)typeof(Form1)
                .GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return provider.GetError(Find<TextBox>(form, "zipCodeBox"));
        }

        private void LookUp(string input)
        {
            Find<TextBox>(form, "zipCodeBox").Text = input;
            Find<Button>(form, "getWeather").PerformClick();
        }

        [Fact]
        public void UsForecastInFahrenheitThenCelsius()
        {
            LookUp("90210");
            Assert.Equal("Weather for Beverly Hills, CA", Text("titleLbl"));
            Assert.Equal("Forecast: Sunny, 75°F", Text("forecastLbl"));

            // The asserted 24°C matches (75 − 32) × 5/9 ≈ 23.9, rounded.
            Find<RadioButton>(form, "dCrb").Checked = true;
            // Enter in the box looks up again, as the button does.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<TextBox>(form, "zipCodeBox"), new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal("Forecast: Sunny, 24°C", Text("forecastLbl"));
        }

        [Fact]
        public void UkForecastSwitchesTheFormAndBack()
        {
            Find<TextBox>(form, "zipCodeBox").Text = "90210";
            // The box is filled first so the test can show that switching country clears it.
            Find<RadioButton>(form, "UKrb").Checked = true;
            Assert.Equal("UK City:", Text("zipCodeLbl"));
            Assert.True(Find<RadioButton>(form, "dCrb").Checked);
            Assert.False(Find<Button>(form, "radarButton").Visible);
            Assert.Equal("", Text("zipCodeBox"));

            LookUp("Milton Keynes");
            Assert.Equal("Weather for Milton Keynes", Text("titleLbl"));
            Assert.Equal("Forecast: Overcast, 8°C", Text("forecastLbl"));

            Find<RadioButton>(form, "USrb").Checked = true;
            Assert.Equal("US Zip Code:", Text("zipCodeLbl"));
            Assert.True(Find<RadioButton>(form, "dFrb").Checked);
            Assert.True(Find<Button>(form, "radarButton").Visible);
            Assert.Equal("", Text("titleLbl"));
        }

        [Fact]
        public void UnknownZipCodeOrCityIsReportedAndClearedByTheNextLookup()
        {
            LookUp("90210");
            // This lookup follows a valid one to show that the error path also blanks the labels
            // left by the earlier result.
            LookUp("99999");
            Assert.Equal("Sorry, Invalid Zip Code", Error());
            Assert.Equal("", Text("titleLbl"));
            Assert.Equal("", Text("forecastLbl"));

            Find<RadioButton>(form, "UKrb").Checked = true;
            LookUp("Atlantis");
            Assert.Equal("Sorry, Invalid City", Error());

            LookUp("London");
            Assert.Equal("", Error());
            Assert.Equal("Forecast: Light Rain, 10°C", Text("forecastLbl"));

            // A page with no rss root shows nothing; a feed that can't be reached is reported.
            var page = new TcpListener(IPAddress.Loopback, 0);
            page.Start();
            Task.Run(() =>
            {
                using (TcpClient client = page.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()))
                {
                    // Request headers are read up to the blank line that ends them, so the reply
                    // is sent only after the whole request has arrived.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    writer.Write("HTTP/1.0 200 OK\r\nContent-Type: text/html\r\n\r\n<html><body>Service unavailable</body></html>");
                }
            });
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)page.LocalEndpoint).Port);
            LookUp("London");
            Assert.Equal("", Text("forecastLbl"));
            Assert.Equal("", Error());

            // Once stopped, the port refuses connections, so the lookup fails and must set an
            // error.
            page.Stop();
            LookUp("London");
            Assert.NotEqual("", Error());
        }

        private radarForm OpenRadar()
        {
            // The snapshot lets Except pick out only the window this click opened, since earlier
            // radar windows stay open.
            var before = Application.OpenForms.OfType<radarForm>().ToList();
            Find<Button>(form, "radarButton").PerformClick();
            radarForm radar = Application.OpenForms.OfType<radarForm>().Except(before).Single();
            // The radar button's handler resizes Form.ActiveForm, so the new window must be it.
            radar.Activate();
            var clock = Stopwatch.StartNew();
            while (Form.ActiveForm != radar && clock.Elapsed < TimeSpan.FromSeconds(10)) Application.DoEvents();
            Assert.Same(radar, Form.ActiveForm);
            return radar;
        }

        [Fact]
        public void RadarShowsThePickedSectorInAnEnlargedWindow()
        {
            radarForm radar = OpenRadar();
            Find<ComboBox>(radar, "sectorBox").Text = "Great Lakes";
            PictureBox image = Find<PictureBox>(radar, "radarImage");
            // WaitOnLoad makes the image load synchronous, so Image is already set when
            // PerformClick returns.
            image.WaitOnLoad = true;
            Find<Button>(radar, "getRadar").PerformClick();
            Assert.Equal(new Size(606, 637), radar.Size);
            Assert.EndsWith("/centgrtlakes.gif", image.ImageLocation);
            Assert.NotNull(image.Image);

            // With no sector picked the window keeps its size.
            radarForm empty = OpenRadar();
            Size size = empty.Size;
            Find<Button>(empty, "getRadar").PerformClick();
            Assert.Equal(size, empty.Size);
        }
    }
}
