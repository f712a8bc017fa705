using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace miritec.Tests
{
    // The window that Program.Main runs, on a thread of its own; it holds UDP port 5001 for its whole life.
    public class WindowFixture : IDisposable
    {
        public readonly mainForm Form;

        public WindowFixture()
        {
            // Main is a non-public static method on miritec.Program; passing null arguments means
            // it is called with no parameters.
            var main = typeof(mainForm).Assembly.GetType("miritec.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var thread = new Thread(() => main.Invoke(null, null)) { IsBackground = true };
            // WinForms needs a single-threaded apartment; IsBackground keeps this thread from
            // holding the test process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Invoke needs a window handle, so the fixture waits until the form has one and is
            // shown before any test uses it.
            Form = WindowTests.WaitFor(() => Application.OpenForms.OfType<mainForm>().FirstOrDefault(f => f.IsHandleCreated && f.Visible));
        }

        public void Dispose()
        {
            // Close has to run on the thread that made the window, hence Invoke.
            Form.Invoke(new Action(Form.Close));
        }
    }

    public class WindowTests : IClassFixture<WindowFixture>
    {
        readonly mainForm form;

        public WindowTests(WindowFixture fixture)
        {
            form = fixture.Form;
        }

        /// <summary>
        /// Polls up to 100 times, 100 ms apart, so about 10 seconds, then throws TimeoutException;
        /// null means not found yet, which is why T must be a class.
        /// </summary>
        public static T WaitFor<T>(Func<T> found) where T : class
        {
            for (int i = 0; i < 100; i++)
            {
                T value = found();
                if (value != null) return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        T Control<T>(string name)
        {
            // Looks up a private field of mainForm by name; a wrong name makes GetField return
            // null and the call fail.
            return (T)typeof(mainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        T OnWindow<T>(Func<T> action)
        {
            // Invoke runs the delegate on the window thread, blocks until it returns, and hands
            // back its result as object.
            return (T)form.Invoke(action);
        }

        string[][] Rows()
        {
            var grid = Control<DataGridView>("gridIplist");
            // Every cell's Value must be set, since ToString is called on each, including the
            // hidden fourth column.
            return OnWindow(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).ToArray());
        }

        void FindDevices(string min, string max)
        {
            OnWindow(() =>
            {
                Control<TextBox>("txtIpMin").Text = min;
                Control<TextBox>("txtIpMax").Text = max;
                Control<Button>("btnDevList").PerformClick();
                // The value is only there because OnWindow takes a Func.
                return 0;
            });
        }

        static void SendToWindow(string message)
        {
            using (var udp = new UdpClient())
            {
                byte[] bytes = Encoding.ASCII.GetBytes(message);
                // Sent from a free local port to the loopback address, so the window sees it as a
                // device answer without any device running.
                udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, 5001));
            }
        }

        [Fact]
        public void TheWindowOpensWithItsControlsAndListensOnPort5001()
        {
            Assert.Equal("Velveza Device Finder", OnWindow(() => form.Text));
            Assert.Equal("Find Device(s)", OnWindow(() => Control<Button>("btnDevList").Text));
            Assert.True(OnWindow(() => Control<TextBox>("txtIpMin").Visible && Control<TextBox>("txtIpMax").Visible && Control<DataGridView>("gridIplist").Visible));
            // Shows some socket on this machine is bound to UDP port 5001, the port the window
            // reads answers on.
            Assert.Contains(IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners(), l => l.Port == 5001);
        }

        [Fact]
        public void FindDevicesListsTheDeviceThatAnswers()
        {
            string standIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
            var device = Process.Start(new ProcessStartInfo("mono", standIn + " 127.0.0.2 VLZ-8 1.4") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                device.StandardOutput.ReadLine();
                FindDevices("127.0.0.1", "127.0.0.3");

                var row = Assert.Single(WaitFor(() => Rows().Any(r => r[0] == "127.0.0.2") ? Rows() : null));
                Assert.Equal(new[] { "127.0.0.2", "VLZ-8", "1.4", "http://127.0.0.2/html" }, row);
                Assert.False(OnWindow(() => Control<DataGridView>("gridIplist").Columns[3].Visible));
            }
            finally
            {
                device.Kill();
            }
        }

        [Fact]
        public void TheDeviceListAddsEachIPv4DeviceOnce()
        {
            SendToWindow("<DEVICE>127.0.0.5 VLZ-4 1.0</DEVICE>;<DEVICE>127.0.0.6 VLZ-8 2.0</DEVICE>;<DEVICE>127.0.0.5 VLZ-4 1.1</DEVICE>;<DEVICE>::1 VLZ-4 1.0</DEVICE>;127.0.0.7 VLZ-4 1.0");

            var rows = WaitFor(() => Rows().Any(r => r[0] == "127.0.0.6") ? Rows() : null);
            Assert.Equal(new[] { "127.0.0.5", "VLZ-4", "1.0" }, rows.Single(r => r[0] == "127.0.0.5").Take(3));
            Assert.Equal(new[] { "127.0.0.6", "VLZ-8", "2.0" }, rows.Single(r => r[0] == "127.0.0.6").Take(3));
            Assert.DoesNotContain(rows, r => r[0] == "::1" || r[0] == "127.0.0.7");
        }

        [Theory]
        [InlineData("127.0.0.2", "", "Ip alanları boş bırakılamaz!")]
        [InlineData("127.0.0.2", "127.0.0.x", "Invalid ip Adress : 127.0.0.x")]
        [InlineData("127.0.0.2", "127.0.1.2", "İp adresinin ilk 3 grubunun eşit olması gerekir!")]
        public void RefusedRangesShowTheirMessageAndSendNoProbe(string min, string max, string message)
        {
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 5000)))
            {
                string shown = null;
                // The timer is made on the window thread so its Tick runs there, inside the modal
                // loop of the message box, while PerformClick is still blocked.
                var timer = OnWindow(() => new System.Windows.Forms.Timer { Interval = 100 });
                timer.Tick += (s, e) =>
                {
                    // The only other open form is the message box; its private msgbox_text field
                    // holds the text shown.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null) return;
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                    timer.Stop();
                };
                OnWindow(() => { timer.Start(); return 0; });
                // Returns only after the box is closed by the timer, so shown is already set for
                // the assertion below.
                FindDevices(min, max);

                Assert.Equal(message, shown);
                // Zero bytes waiting on the device socket means no probe went out.
                Assert.Equal(0, device.Available);
            }
        }

        [Fact]
        public void ClickingARowOpensTheDevicePage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "miritec-open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "xdg-open");
            // A script named xdg-open, put first on PATH, writes the arguments it is called with
            // to a file instead of opening a browser.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > \"" + folder + "/opened\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));

            SendToWindow("<DEVICE>127.0.0.9 VLZ-4 1.0</DEVICE>");
            WaitFor(() => Rows().Any(r => r[0] == "127.0.0.9") ? "" : null);
            OnWindow(() =>
            {
                var grid = Control<DataGridView>("gridIplist");
                // Setting CurrentCell selects the row whose page the click should open.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "127.0.0.9").Cells[0];
                // OnClick is protected, so it is called by reflection to raise the grid's Click
                // handlers as a real click would.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
                return 0;
            });

            string opened = Path.Combine(folder, "opened");
            Assert.Equal("http://127.0.0.9/html", WaitFor(() => File.Exists(opened) ? File.ReadAllText(opened).Trim() : null));
        }
    }
}
