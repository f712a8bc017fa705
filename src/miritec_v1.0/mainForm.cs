/*
 * Discovers devices on one subnet range and lists them in a grid. A button sends a UDP probe to
 * port 5000 for each address in a last-octet range, while a UdpClient bound to port 5001 receives
 * replies asynchronously, re-arming after each. Each reply, like any TCP response read in
 * socketOpen, goes through checkData, which parses semicolon-separated XML records into the shared
 * ipList and skips addresses already present. The grid is then rebound to that list on the UI
 * thread, and clicking a row opens the device's http link.
 */
using MetroFramework.Controls;
using MetroFramework.Forms;
using miritec.dto;
using miritec.utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace miritec
{
    public partial class mainForm : MetroForm
    {
        /// <summary>
        /// Shared by socketOpen, SocketWrite, socketClose and WaitForData; SocketWrite and
        /// socketClose act on whichever socket was assigned last.
        /// </summary>
        public Socket m_clientSocket;
        IAsyncResult m_result;
        public AsyncCallback m_pfnCallBack;
        /// <summary>
        /// Collects text across OnDataReceived calls until it is parsed or reset.
        /// </summary>
        string bufferRcv;

        /// <summary>
        /// Filled by checkData, deduplicated through existRecord, cleared at each scan and bound as
        /// the grid's data source.
        /// </summary>
        List<dto.ipList> ipList = new List<dto.ipList>();

        string ip = "127.0.0.1";

        byte[] m_dataBuffer = new byte[10];
        /// <summary>
        /// Passed as async state; its one-byte buffer makes each completed receive cover a single
        /// byte.
        /// </summary>
        public class SocketPacket
        {
            public System.Net.Sockets.Socket thisSocket;
            public byte[] dataBuffer = new byte[1];
        }

        //Flag for connection to the server
        int conState = 0;
        Thread[] thread = new Thread[300];
        /// <summary>
        /// Bound to local port 5001 as a field initializer, before the constructor calls
        /// StartListening.
        /// </summary>
        readonly UdpClient udp = new UdpClient(5001);

        public mainForm()
        {
            // The controls must exist before listening starts, because Receive updates gridIplist.
            InitializeComponent();
            StartListening();
        }

        private void mainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Connects over TCP, sends sentStr, reads up to 1024 bytes with a one-second timeout,
        /// parses them with checkData and closes; a refused connection or timed-out read raises
        /// SocketException and returns false.
        /// </summary>
        private bool socketOpen(string ip, int port, string sentStr)
        {
            Byte[] bytesReceived = new Byte[1024];
            bool status = false;

            try
            {
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                IPAddress ipAddress = IPAddress.Parse(ip);
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
                m_clientSocket.Connect(remoteEP);
                if (m_clientSocket.Connected)
                {
                    // SocketWrite sends on m_clientSocket, so the field must be assigned above
                    // first.
                    SocketWrite(sentStr);
                    m_clientSocket.ReceiveTimeout = 1000;
                    int bytesRead = m_clientSocket.Receive(bytesReceived);
                    byte[] rawValidBytes = new byte[bytesRead];
                    System.Buffer.BlockCopy(bytesReceived, 0, rawValidBytes, 0, bytesRead);
                    string response = Encoding.UTF8.GetString(rawValidBytes).Trim();
                    checkData(response);
                    socketClose();
                    status = true;
                }

                Thread.Sleep(100);
            }
            catch (SocketException ex)
            {
                status = false;
            }
            return status;

        }

        /// <summary>
        /// Starts one asynchronous receive into a fresh SocketPacket; the OnDataReceived delegate
        /// is created once and reused.
        /// </summary>
        public void WaitForData()
        {
            try
            {
                if (m_pfnCallBack == null)
                {
                    m_pfnCallBack = new AsyncCallback(OnDataReceived);
                }
                SocketPacket theSocPkt = new SocketPacket();
                theSocPkt.thisSocket = m_clientSocket;

                m_result = m_clientSocket.BeginReceive(theSocPkt.dataBuffer,
                       0, theSocPkt.dataBuffer.Length,
                       SocketFlags.None,
                       m_pfnCallBack,
                       theSocPkt);
            }
            catch (SocketException ex)
            {
            }
        }

        /// <summary>
        /// Appends the received byte to bufferRcv, clears it when it does not start with '&lt;' or
        /// once checkData has run, then calls WaitForData for the next byte. checkData returns true
        /// on every path, so the text is cleared after each byte.
        /// </summary>
        public void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
                bufferRcv += System.Text.Encoding.UTF8.GetString(theSockId.dataBuffer);

                if (bufferRcv[0] != '<' || checkData(bufferRcv))
                {
                    bufferRcv = "";
                }
                WaitForData();

            }
            catch (ObjectDisposedException)
            {
                System.Diagnostics.Debugger.Log(0, "1", "\nOnDataReceived: Socket has been closed\n");
            }
            catch (SocketException se)
            {
            }
        }

        private bool checkData(string data)
        {

            try
            {

                string broadCastData = data.Trim();
                string[] dataArr = broadCastData.Split(';');

                for (int i = 0; i < dataArr.Length; i++)
                {
                    if (IsValidXML(dataArr[i]))
                    {
                        string body = getXmlBody(dataArr[i]);
                        string[] bodyArr = body.Split(' ');

                        IPAddress address;
                        if (!IPAddress.TryParse(bodyArr[0], out address) || address.AddressFamily != AddressFamily.InterNetwork)
                            continue;

                        dto.ipList device = new dto.ipList();
                        device.ip = bodyArr[0];
                        device.devType = bodyArr[1];
                        device.versionNum = bodyArr[2];
                        device.devLink = string.Format("http://{0}/html", address);

                        if (!existRecord(device.ip))
                            ipList.Add(device);

                    }
                }

            }
            catch (Exception ex)
            {
            }
            return true;
        }

        /// <summary>
        /// False for null, empty or malformed text; the cleared resolver keeps loading from
        /// fetching external resources.
        /// </summary>
        private bool IsValidXML(string value)
        {

            try
            {

                if (!string.IsNullOrEmpty(value))
                {
                    var dummy = new XmlDocument();
                    dummy.XmlResolver = null;
                    dummy.LoadXml(value);

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// ASCII encoding turns non-ASCII characters into '?'; nothing is sent without a socket,
        /// and send errors are swallowed.
        /// </summary>
        public void SocketWrite(String data)
        {
            try
            {

                byte[] byData = System.Text.Encoding.ASCII.GetBytes(data);

                if (m_clientSocket != null)
                {
                    try
                    {
                        m_clientSocket.Send(byData);
                    }
                    catch (Exception ex)
                    {
                    }

                }
                else
                {
                }

            }
            catch (SocketException se)
            {
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The first Read lands on the root element and the second on its first child, so
        /// '&lt;a&gt;x y&lt;/a&gt;' gives 'x y'; an empty root like '&lt;a/&gt;' or a child element
        /// gives an empty string.
        /// </summary>
        private string getXmlBody(string xmlStr)
        {
            string body = "";
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xmlStr)))
                {
                    if (reader.Read())
                    {
                        if (reader.Read())
                        {
                            body = reader.Value;
                        }
                        else
                            body = "";
                    }
                }

            }
            catch (Exception ex)
            {
            }
            return body;
        }

        private void socketClose()
        {
            try
            {
                if (m_clientSocket != null)
                    m_clientSocket.Close();
            }
            catch (Exception ex)
            {
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                socketClose();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Off the UI thread, runs the action synchronously through Invoke and returns true so the
        /// caller stops; on the UI thread returns false and the caller continues.
        /// </summary>
        private bool ControlInvokeRequired(Control c, Action a)
        {
            bool bStatus = false;
            try
            {
                if (c.InvokeRequired)
                {
                    c.Invoke(new MethodInvoker(() => a()));

                    bStatus = true;
                }
                else
                {
                    bStatus = false;
                }
            }
            catch (Exception ex)
            {
            }

            return bStatus;
        }

        /// <summary>
        /// DataSource is set to null first because reassigning the same list instance would not
        /// rebind its new rows.
        /// </summary>
        private void UpdateDataGrid(DataGridView pcs, List<dto.ipList> ipList)
        {
            try
            {
                if (ControlInvokeRequired(pcs, new Action(() => UpdateDataGrid(pcs, ipList)))) return;

                pcs.DataSource = null;
                pcs.DataSource = ipList;
                // Column 3 is hidden but still read by gridIplist_Click as the row's link.
                pcs.Columns[3].Visible = false;
                pcs.Columns[1].Width = 140;
                pcs.Refresh();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Opens only an absolute http URI, via xdg-open on Unix and the shell otherwise; a missing
        /// row or value ends in the catch.
        /// </summary>
        private void gridIplist_Click(object sender, EventArgs e)
        {
            try
            {
                Uri link;
                if (Uri.TryCreate(gridIplist.CurrentRow.Cells[3].Value.ToString(), UriKind.Absolute, out link)
                    && link.Scheme == Uri.UriSchemeHttp)
                {
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", link.AbsoluteUri);
                    else
                        Process.Start(link.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// After validation, sends one '&lt;ALIVE&gt;&lt;/ALIVE&gt;' UDP datagram to port 5000 per
        /// address; replies are not read here but arrive through Receive on port 5001.
        /// </summary>
        private void btnDevList_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtIpMin.Text == "" || txtIpMax.Text == "")
                {
                    MessageBox.Show("Ip alanları boş bırakılamaz!");
                    return;
                }
                else
                {
                    if (!isValidIpAddress(txtIpMin.Text.Trim()))
                    {
                        MessageBox.Show("Invalid ip Adress : " + txtIpMin.Text.Trim());
                        return;
                    }
                    if (!isValidIpAddress(txtIpMax.Text.Trim()))
                    {
                        MessageBox.Show("Invalid ip Adress : " + txtIpMax.Text.Trim());
                        return;
                    }

                }

                // TryParse also accepts text without four dotted groups, such as IPv6; indexing
                // [3] below then throws and the catch ends the scan with nothing sent.
                string[] minArr = txtIpMin.Text.Split('.');
                string[] maxArr = txtIpMax.Text.Split('.');


                // Only the last octet varies: x.y.z.10 to x.y.z.12 probes .10, .11 and .12, and a
                // minimum above the maximum sends nothing.
                int minI = Convert.ToInt16(minArr[3].Trim());
                int maxI = Convert.ToInt16(maxArr[3].Trim());

                if (minArr[0] != maxArr[0] || minArr[1] != maxArr[1] || minArr[2] != maxArr[2])
                {
                    MessageBox.Show("İp adresinin ilk 3 grubunun eşit olması gerekir!");
                    return;
                }


                ipList.Clear();

                try
                {

                    int port = 5000;
                    for (int i = minI; i <= maxI; i++)
                    {
                        string ip = string.Format("{0}.{1}.{2}.{3}", minArr[0].Trim(), minArr[1].Trim(), minArr[2].Trim(), i.ToString());
                        Socket serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                        IPEndPoint ipEp = new IPEndPoint(IPAddress.Parse(ip), port);
                        string sendMessage = "<ALIVE></ALIVE>";
                        byte[] send_buffer = Encoding.ASCII.GetBytes(sendMessage);

                        serverSocket.SendTo(send_buffer, ipEp);
                        if (serverSocket.Connected)
                            serverSocket.Close();
                    }

                }
                catch (Exception ex)
                {
                }


            }
            catch (Exception ex)
            {
            }


            // This runs on the UI thread, so the form stalls for half a second.
            Thread.Sleep(500);

        }


        /// <summary>
        /// Probes each address on its own thread through socketOpen on port 6646, the address
        /// wrapped in an XML element. From the second address on it waits 220 ms and aborts the
        /// previous thread, giving each probe about that window.
        /// </summary>
        private void getDevListThread(int minIp, int maxIp, string[] arr)
        {
            ipList.Clear();
            try
            {
                Thread.Sleep(200);

                try
                {

                    int toplam = maxIp - minIp;
                    metroProgressBar1.Maximum = toplam;
                    metroProgressBar1.Minimum = 0;
                    int counter = 0;
                    string ip = string.Empty;
                    string xmlStr = string.Empty;
                    for (int i = minIp; i <= maxIp; i++)
                    {
                        if (counter > 0)
                        {
                            Thread.Sleep(220);
                            thread[counter - 1].Abort();
                        }

                        metroProgressBar1.Value += 1;
                        ip = string.Format("{0}.{1}.{2}.{3}", arr[0].Trim(), arr[1].Trim(), arr[2].Trim(), i.ToString());
                        xmlStr = string.Format("<{0}>{1}</{2}>", "ALIEVE", ip, "ALIEVE");

                        thread[counter] = new Thread(() => socketOpen(ip, 6646, xmlStr));
                        thread[counter].Start();

                        counter++;
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception e)
            {

            }
        }
        private void button3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A null adr makes Trim throw, which the catch turns into false.
        /// </summary>
        private bool isValidIpAddress(string adr)
        {
            IPAddress ip;
            bool status = false;
            try
            {

                if (IPAddress.TryParse(adr.Trim(), out ip))
                {
                    status = true;
                }
                else
                {
                    status = false;
                }

            }
            catch (Exception)
            {
            }

            return status;
        }

        private void txtIpMin_Click(object sender, EventArgs e)
        {

        }

        //Broadcast

        private void StartListening()
        {
            try
            {
                // Receive re-arms after each datagram, so one receive is pending at a time.
                udp.BeginReceive(Receive, new object());
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Parses the datagram, rebinds the grid on the UI thread, then re-arms; a throw before
        /// StartListening leaves no receive pending.
        /// </summary>
        private void Receive(IAsyncResult ar)
        {
            try
            {
                IPEndPoint ip = new IPEndPoint(IPAddress.Any, 5001);
                byte[] bytes = udp.EndReceive(ar, ref ip);
                string message = Encoding.ASCII.GetString(bytes);

                checkData(message);

                UpdateDataGrid(gridIplist, ipList);

                StartListening();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Linear scan for an exact string match, with no address normalization.
        /// </summary>
        private bool existRecord(string ip)
        {
            bool status = false;
            try
            {
                for (int i = 0; i < ipList.Count; i++)
                {
                    if (ipList[i].ip == ip)
                    {
                        status = true;
                        break;
                    }
                }

            }
            catch (Exception)
            {
            }

            return status;
        }
    }
}
