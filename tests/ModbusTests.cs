/*
 * Tests the CRC, the controller's read and write methods and the form's buttons over a socat
 * pseudo-terminal pair, with the test playing the board on one end. The constructor builds a fresh
 * pair for each test and Dispose tears it down. Controller methods are invoked by name through
 * reflection, so one theory covers several of them. Reply byte i equals i, so an expected byte
 * value shows which reply position a method kept.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    // socat pty 쌍 위에서 테스트가 보드로 답함
    public class ModbusTests : IDisposable
    {
        private readonly string _line = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process _socat;
        private readonly SerialPort _board;
        private readonly SerialPort _port;
        private readonly Form1 _form = new Form1();
        private readonly MainController _controller;

        public ModbusTests()
        {
            Directory.CreateDirectory(_line);
            // socat links two raw, non-echoing pseudo-terminals as board and program, so bytes
            // written to one end arrive at the other.
            _socat = Process.Start("socat", $"pty,raw,echo=0,link={_line}/board pty,raw,echo=0,link={_line}/program");
            while (!File.Exists(_line + "/board") || !File.Exists(_line + "/program"))
            {
                Thread.Sleep(20);
            }
            _board = new SerialPort(_line + "/board") { ReadTimeout = 1000 };
            _board.Open();
            // _port stays closed here; Receive or a write test opens it, while button tests open
            // the form's own port on the same link.
            _port = new SerialPort(_line + "/program") { ReadTimeout = 1000 };
            _controller = new MainController(_form);
        }

        public void Dispose()
        {
            _form.Dispose();
            _board.Close();
            _port.Close();
            _socat.Kill();
            Directory.Delete(_line, true);
        }

        [Fact]
        public void Crc16_MatchesAPublishedModbusFrame()
        {
            // 01 03 00 00 00 0A reads 10 registers from address 0 of slave 1; its CRC is sent low
            // byte first.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, CRC16.ComputeChecksum(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }));
        }

        [Theory]
        [InlineData("ReceivedData_Analog", 21, true, 17, 15, 18)]
        [InlineData("ReceivedData_Analog", 21, false, 17, 15, 18)]
        [InlineData("ReceivedData_Modbus", 97, true, 69, 65, 90)]
        [InlineData("ReceivedData_Modbus", 97, false, 37, 33, 58)]
        [InlineData("ReceivedData_Modbus1", 37, true, 33, 31, 34)]
        [InlineData("ReceivedData_Modbus1", 37, false, 17, 15, 18)]
        public void Read_PicksTheDataBytesAndFlagsTheCrc(string method, int length, bool good, int dataLength, int index, byte value)
        {
            // For Analog with a good CRC: 16 data bytes plus a flag, where data[0] is reply byte 3
            // (after slave, function and count), data[15] is reply byte 18, and the flag is 1.
            Receive(Reply(length, good));

            // With a bad CRC, Modbus and Modbus1 are expected to return fewer bytes: 37 and 17
            // instead of 69 and 33.
            byte[] data = (byte[])typeof(MainController).GetMethod(method).Invoke(_controller, new object[] { _port });

            Assert.Equal(dataLength, data.Length);
            Assert.Equal(3, data[0]);
            Assert.Equal(value, data[index]);
            Assert.Equal(good ? 1 : 0, data[dataLength - 1]);
        }

        [Theory]
        [InlineData(0x10, true, true)]
        [InlineData(0x10, false, false)]
        [InlineData(0x03, true, false)]
        public void Func16_TakesOnlyAGoodEcho(byte function, bool good, bool expected)
        {
            byte[] echo = Reply(8, good);
            // Changing the function byte makes the CRC stale; the good case recomputes it, and the
            // bad case keeps the stale, flipped one.
            echo[1] = function;
            Receive(good ? WithCrc(echo.Take(6).ToArray()) : echo);

            Assert.Equal(expected, _controller.ReceivedData_Func16(_port));
        }

        [Fact]
        public void Func16_WaitsForAnEchoThatArrivesInTwoChunks()
        {
            byte[] echo = WithCrc(new byte[] { 0x01, 0x10, 0x00, 0x00, 0x00, 0x04 });
            Receive(echo.Take(4).ToArray());
            // The second half arrives 200 ms later, so true means the method waited for all eight
            // bytes.
            Task.Delay(200).ContinueWith(t => _board.Write(echo, 4, 4));

            Assert.True(_controller.ReceivedData_Func16(_port));
        }

        [Theory]
        [InlineData("SendData", 8)]
        [InlineData("Write_Multi", 41)]
        [InlineData("Write_Config", 17)]
        [InlineData("Write_Type", 25)]
        [InlineData("Write_Multi1", 41)]
        public void Write_PutsExactlyItsFrameOnTheLine(string method, int length)
        {
            byte[] data = Enumerable.Range(1, 50).Select(i => (byte)i).ToArray();
            _port.Open();

            typeof(MainController).GetMethod(method).Invoke(_controller, new object[] { _port, data });

            WaitFor(_board, length);
            // This pause lets any surplus bytes reach the board, so the exact match below catches
            // a frame that is too long.
            Thread.Sleep(100);
            byte[] line = new byte[_board.BytesToRead];
            _board.Read(line, 0, line.Length);
            Assert.Equal(data.Take(length), line);
        }

        [Fact]
        public async Task ReadButton_DropsAStaleReplySendsTheRequestAndLogsTheData()
        {
            OpenFromTheForm();
            _board.Write(new byte[] { 0xEE, 0xEE, 0xEE }, 0, 3);
            Thread.Sleep(100);
            // Waits in the background for the 8-byte request, then sends a good 21-byte reply.
            Task<byte[]> request = Answer(8, Reply(21, true));

            Find<Button>("buttonReadAnalog").PerformClick();

            // Designer defaults give slave 1, function 3 and address 0, and Read Analog asks for 8
            // registers.
            Assert.Equal(WithCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x08 }), await request);
            // Reply bytes 3 to 18 are the data, and the flag byte becomes CRC OK.
            Assert.EndsWith("03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10 11 12 CRC OK" + Environment.NewLine, Log());
        }

        [Fact]
        public async Task WriteButton_SendsTheFrameAndLogsOk()
        {
            OpenFromTheForm();
            Find<TextBox>("textBoxValues").Text = "1, 2 3";
            Task<byte[]> frame = Answer(17, WithCrc(new byte[] { 0x01, 0x10, 0x00, 0x00, 0x00, 0x04 }));

            Find<Button>("buttonWriteConfig").PerformClick();

            // "1, 2 3" fills the four registers with 1, 2, 3 and 0, after byte count 08.
            Assert.Equal(WithCrc(new byte[] { 0x01, 0x10, 0x00, 0x00, 0x00, 0x04, 0x08, 0x00, 0x01, 0x00, 0x02, 0x00, 0x03, 0x00, 0x00 }), await frame);
            Assert.EndsWith("OK" + Environment.NewLine, Log());
        }

        [Fact]
        public void ReadButton_WithNoAnswerLogsTheTimeout()
        {
            OpenFromTheForm();

            Find<Button>("buttonReadModbus").PerformClick();

            // Nothing answers, so a timeout message is expected in the log and the form stays
            // open.
            Assert.Contains("timed out", Log());
            Assert.False(_form.IsDisposed);
        }

        private void OpenFromTheForm()
        {
            // Showing the form makes the buttons visible, which PerformClick needs before it
            // raises Click.
            _form.Show();
            Find<TextBox>("textBoxPort").Text = _line + "/program";
            Find<Button>("buttonOpen").PerformClick();
            Assert.Equal("Close", Find<Button>("buttonOpen").Text);
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)_form.Controls.Find(name, true).Single();
        }

        private string Log()
        {
            return Find<TextBox>("textBoxLog").Text;
        }

        // 보드로서 요청을 받고 응답을 보냄
        private Task<byte[]> Answer(int requestLength, byte[] reply)
        {
            return Task.Run(() =>
            {
                WaitFor(_board, requestLength);
                byte[] request = new byte[requestLength];
                _board.Read(request, 0, requestLength);
                _board.Write(reply, 0, reply.Length);
                return request;
            });
        }

        private void Receive(byte[] reply)
        {
            // Opens the program end, so a test can call this only once, because opening an open
            // port throws.
            _port.Open();
            _board.Write(reply, 0, reply.Length);
            WaitFor(_port, reply.Length);
        }

        private static void WaitFor(SerialPort port, int length)
        {
            DateTime until = DateTime.Now.AddSeconds(3);
            while (port.BytesToRead < length && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }
        }

        // 바이트 i는 i, CRC가 맞거나 깨진 응답
        private static byte[] Reply(int length, bool good)
        {
            byte[] reply = WithCrc(Enumerable.Range(0, length - 2).Select(i => (byte)i).ToArray());
            // A bad reply flips the lowest bit of the final CRC byte; Reply(8, true) is 00 01 02
            // 03 04 05 followed by its CRC.
            reply[length - 1] ^= (byte)(good ? 0 : 1);
            return reply;
        }

        private static byte[] WithCrc(byte[] frame)
        {
            return frame.Concat(CRC16.ComputeChecksum(frame)).ToArray();
        }
    }
}
