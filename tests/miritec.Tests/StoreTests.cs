/*
 * Tests the database side of the program against a fresh SQLite file per test: the constructor
 * makes an empty folder, makes it the current directory so that the relative name "miritec.db"
 * lands there, and builds the tables, while Dispose checks that no file handle is still open on
 * that database. Because the current directory is shared by the whole process, the assembly turns
 * off parallel test runs. The tests drive the adapters' save and read methods, the plain query
 * helpers, backup and restore, and the text helpers, reading results back through the same
 * adapters or raw SQL.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using miritec;
using miritec.adapter;
using miritec.dto;
using miritec.utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace miritec.Tests
{
    // Each test works in a folder of its own, on a database made by createDatabase.main(),
    // and leaves no connection open on it.
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder
        /// and a database that no other test has touched.
        /// </summary>
        public StoreTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "miritec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Must come before createDatabase so the database file is made inside the new folder
            // rather than wherever the runner started.
            Environment.CurrentDirectory = folder;
            new createDatabase().main();
        }

        public void Dispose()
        {
            // Runs after every test, so a method that forgets to close its connection fails the
            // test that called it.
            NoConnectionLeftOpen();
        }

        static void NoConnectionLeftOpen()
        {
            // On Linux each entry in /proc/self/fd is a link to whatever that descriptor has open;
            // if any resolves to the database's full path, a connection or reader was left open.
            // GetFullPath resolves against the current directory, so this only works while the
            // test's folder is still current.
            Assert.DoesNotContain(Path.GetFullPath("miritec.db"), Directory.GetFiles("/proc/self/fd").Select(LinkTarget));
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// readlink returns the byte count and writes no terminating zero, so only that many bytes
        /// are decoded; on failure it returns -1, which Math.Max turns into an empty string rather
        /// than an exception.
        /// </summary>
        static string LinkTarget(string path)
        {
            var buffer = new byte[4096];
            return Encoding.UTF8.GetString(buffer, 0, Math.Max(0, readlink(path, buffer, buffer.Length)));
        }

        [Fact]
        public void CreateDatabaseMakesTheFourTables()
        {
            // sqlite_sequence is SQLite's own table, made when a table uses AUTOINCREMENT, so it
            // is dropped; the names are sorted to compare with the sorted list below.
            var tables = new baseAdap().getDataTable("select name from sqlite_master where type = 'table'")
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).Where(t => t != "sqlite_sequence").OrderBy(t => t);
            Assert.True(File.Exists("miritec.db"));
            Assert.Equal(new[] { "inputGrp1", "inputGrp2", "setting", "sms" }, tables);
        }

        [Fact]
        public void SmsTextsAreSavedAndTheSameRelayTypeIsUpdated()
        {
            var adap = new smsAdap();
            adap.saveSms(new smsDto { relayName = "Röle 1", sendOpenRelayMsg = "AC", sendCloseRelayMsg = "KAPA", isReceiveMsg = 1, receiveOpenRelayMsg = "acildi", receiveCloseRelayMsg = "kapandi", rType = 1 });
            adap.saveSms(new smsDto { relayName = "Röle 2", sendOpenRelayMsg = "AC2", sendCloseRelayMsg = "KAPA2", isReceiveMsg = 0, receiveOpenRelayMsg = "acildi2", receiveCloseRelayMsg = "kapandi2", rType = 1 });

            // Both texts have rType 1, so the second save replaces the first and leaves one row
            // holding the second values.
            var row = Assert.Single(adap.getSmsTbl());
            Assert.Equal(new object[] { "Röle 2", "AC2", "KAPA2", 0, "acildi2", "kapandi2", 1 },
                new object[] { row.relayName, row.sendOpenRelayMsg, row.sendCloseRelayMsg, row.isReceiveMsg, row.receiveOpenRelayMsg, row.receiveCloseRelayMsg, row.rType });
        }

        [Fact]
        public void InputGroup1IsReadBackAndTheSameInputIsUpdated()
        {
            var adap = new inputGrp1Adap();
            adap.saveInGroup1(new inputGrp1Dto { inputNumber = 3, triggerType = 1, sendMessage = 1, mesaj = "alarm", voiceCall = 0, phoneNumber = "5551234567", cevapBekle = 1, cevapTekrarSuresi = 30, cevapMsg = "tamam" });
            var first = Assert.Single(adap.getInputGrp1());
            Assert.Equal(new object[] { 3, 1, 1, "alarm", 0, "5551234567", 1, 30, "tamam" },
                new object[] { first.inputNumber, first.triggerType, first.sendMessage, first.mesaj, first.voiceCall, first.phoneNumber, first.cevapBekle, first.cevapTekrarSuresi, first.cevapMsg });

            // Same inputNumber 3, so this save updates the existing row: the id read back below
            // must equal the first row's id.
            adap.saveInGroup1(new inputGrp1Dto { inputNumber = 3, triggerType = 2, sendMessage = 0, mesaj = "yangin", voiceCall = 1, phoneNumber = "5557654321", cevapBekle = 0, cevapTekrarSuresi = 60, cevapMsg = "geldi" });
            var row = Assert.Single(adap.getInputGrp1());
            Assert.Equal(new object[] { first.id, 3, 2, 0, "yangin", 1, "5557654321", 0, 60, "geldi" },
                new object[] { row.id, row.inputNumber, row.triggerType, row.sendMessage, row.mesaj, row.voiceCall, row.phoneNumber, row.cevapBekle, row.cevapTekrarSuresi, row.cevapMsg });
        }

        [Fact]
        public void InputGroup2IsReadBackAndTheSameInputIsUpdated()
        {
            var adap = new inputGrp2Adap();
            adap.saveInGroup2(new inputGrp2Dto { inputNumber = 2, triggerType = 1, ip = "127.0.0.9", port = "7000", mesaj = "giris 2" });
            var first = Assert.Single(adap.getInputGrp2());
            Assert.Equal(new object[] { 2, 1, "127.0.0.9", "7000", "giris 2" },
                new object[] { first.inputNumber, first.triggerType, first.ip, first.port, first.mesaj });

            // Again the same inputNumber, so the row is updated in place and keeps its id.
            adap.saveInGroup2(new inputGrp2Dto { inputNumber = 2, triggerType = 0, ip = "127.0.0.8", port = "7001", mesaj = "giris 2 kapali" });
            var row = Assert.Single(adap.getInputGrp2());
            Assert.Equal(new object[] { first.id, 2, 0, "127.0.0.8", "7001", "giris 2 kapali" },
                new object[] { row.id, row.inputNumber, row.triggerType, row.ip, row.port, row.mesaj });
        }

        [Fact]
        public void SettingOfTypeOneIsTheSingleMessageNumberAndIsUpdated()
        {
            var adap = new settingAdap();
            adap.saveSetting(new settingDto { value = "5551112233", typeText = "tek mesaj", settingType = 1 });
            adap.saveSetting(new settingDto { value = "9", typeText = "diger", settingType = 2 });
            // Only the row with settingType 1 is returned; the type 2 row is ignored.
            Assert.Equal("5551112233", adap.getSingleMsgNum());
            // Checked mid-test as well, since the Dispose check alone would not show whether
            // getSingleMsgNum left its connection open before the next save.
            NoConnectionLeftOpen();

            adap.saveSetting(new settingDto { value = "5554445566", typeText = "tek mesaj", settingType = 1 });
            Assert.Equal("5554445566", adap.getSingleMsgNum());
            // Still two rows: one per settingType, the type 1 row having been overwritten.
            Assert.Equal(2, adap.execuete_scaler("select count(*) from setting"));
        }

        [Fact]
        public void PlainQueriesReadWhatTheAdaptersSavedAndFailQuietly()
        {
            new settingAdap().saveSetting(new settingDto { value = "abc", typeText = "t", settingType = 4 });
            var adap = new baseAdap();

            Assert.Equal("abc", adap.getDataTable("select value from setting where settingType = 4").Rows[0]["value"]);
            // The reader is disposed here so that it does not count as an open handle when Dispose
            // checks.
            using (var reader = adap.getReader("select typeText from setting"))
            {
                Assert.True(reader.Read());
                Assert.Equal("t", reader[0]);
            }
            Assert.Equal(1, adap.execuete_scaler("select count(*) from setting"));
            Assert.Equal("abc", adap.strExecuete_scaler("select value from setting"));

            // A failing query, here on a table that does not exist, gives 0 or an empty string
            // instead of throwing.
            Assert.Equal(0, adap.execuete_scaler("select count(*) from noSuchTable"));
            Assert.Equal("", adap.strExecuete_scaler("select value from noSuchTable"));
        }

        [Fact]
        public void BackupCopiesTheDatabaseAndRestorePutsAChosenFileBack()
        {
            new settingAdap().saveSetting(new settingDto { value = "yedek", typeText = "t", settingType = 1 });
            new backup().dataBackup();

            DateTime now = DateTime.Now;
            // Month and day are not zero-padded, so on 5 March the pattern reads _3_5_; Single
            // requires exactly one backup made today.
            string copy = Directory.GetFiles(".", "backup\\dorsavik_" + now.Year + "_" + now.Month + "_" + now.Day + "_*.db").Single();
            Assert.Equal(File.ReadAllBytes("miritec.db"), File.ReadAllBytes(copy));

            // Restoring from a file that does not exist throws and must leave the current database
            // as it was, which the next line checks against the copy.
            Assert.ThrowsAny<IOException>(() => new backup().getBackup("missing.db"));
            Assert.Equal(File.ReadAllBytes(copy), File.ReadAllBytes("miritec.db"));

            File.WriteAllText("chosen.db", "secilen");
            // The chosen file is copied over miritec.db byte for byte even when, as here, it is
            // not a database at all.
            new backup().getBackup("chosen.db");
            Assert.Equal("secilen", File.ReadAllText("miritec.db"));
        }

        [Fact]
        public void TextHelpers()
        {
            var u = new util();
            Assert.Equal("Sisli Cagri Odu", u.TurkceKarakterleriKaldir("Şişli Çağrı Ödü"));
            Assert.Equal("Kaydet", u.getResource("Kaydet", "Save"));

            // Four bytes per line: each line is an 8-digit hex offset, three spaces, the bytes in
            // hex, three spaces, then the printable text, where 0x0A shows as a dot. The short
            // last line pads its hex part to the width of four bytes and its text part to four
            // characters, so 45 is followed by twelve spaces before E.
            string dump = hexdump.HexDump(new byte[] { 0x41, 0x42, 0x43, 0x0A, 0x45 }, 4);
            Assert.Equal("00000000   41 42 43 0A   ABC·" + Environment.NewLine + "00000004   45            E   " + Environment.NewLine, dump);
        }
    }
}
