/*
 * Runs a Modbus RTU master from a form. Each button goes through Run, builds a request with Header
 * and Frame, and hands it to Exchange, which sends it through the controller and waits for the
 * reply. A read then decodes the reply through the controller and logs its bytes and CRC result. A
 * write logs whether the function 16 echo was accepted. Header and Frame also record the request
 * in the CommandSender.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form, IFormView
    {
        /// <summary>
        /// Set by SetController; while it is unset, each read or write click fails with an
        /// exception that Run logs.
        /// </summary>
        private MainController _controller;
        private SerialPort _port = new SerialPort { ReadTimeout = 1000 };
        private CommandSender _command = new CommandSender();

        public Form1()
        {
            InitializeComponent();
        }

        public void SetController(MainController mainController)
        {
            _controller = mainController;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            Run(() =>
            {
                if (_port.IsOpen)
                {
                    _port.Close();
                    buttonOpen.Text = "Open";
                    Log(_port.PortName + " closed");
                    return;
                }
                _port.PortName = textBoxPort.Text;
                // If parsing or Open throws, the button text stays Open and Run logs the error.
                _port.BaudRate = int.Parse(textBoxBaud.Text);
                _port.Open();
                buttonOpen.Text = "Close";
                Log(_port.PortName + " opened");
            });
        }

        private void buttonReadAnalog_Click(object sender, EventArgs e)
        {
            // 8 registers give a 21-byte reply: slave, function and byte count, then 16 data bytes
            // and 2 CRC bytes.
            Run(() => _command.Data_Analog = ReadRegisters(8, 21, _controller.ReceivedData_Analog));
        }

        private void buttonReadModbus_Click(object sender, EventArgs e)
        {
            Run(() => _command.Data_Modbus = ReadRegisters(46, 97, _controller.ReceivedData_Modbus));
        }

        private void buttonReadModbus1_Click(object sender, EventArgs e)
        {
            Run(() => _command.Data_ModbusAddr256 = ReadRegisters(16, 37, _controller.ReceivedData_Modbus1));
        }

        private void buttonWriteMulti_Click(object sender, EventArgs e)
        {
            // 16 registers give a 41-byte frame: 6 header bytes, the byte count, 32 value bytes
            // and 2 CRC bytes.
            Run(() => WriteRegisters(16, _controller.Write_Multi));
        }

        private void buttonWriteConfig_Click(object sender, EventArgs e)
        {
            Run(() => WriteRegisters(4, _controller.Write_Config));
        }

        private void buttonWriteType_Click(object sender, EventArgs e)
        {
            Run(() => WriteRegisters(8, _controller.Write_Type));
        }

        // 레지스터 읽기 요청 후 응답 분석 (마지막 바이트는 CRC 결과)
        private byte[] ReadRegisters(int count, int replyLength, Func<SerialPort, byte[]> receive)
        {
            // The function code comes from the text box, and the request is the 6 header bytes
            // plus the CRC.
            Exchange(_controller.SendData, Frame(Header(byte.Parse(textBoxFunction.Text), count)), replyLength);

            byte[] data = receive(_port);
            // A last byte of 0x01 logs CRC OK and any other value logs CRC error; that byte is
            // left out of the hex dump.
            Log(BitConverter.ToString(data, 0, data.Length - 1).Replace('-', ' ') + (data[data.Length - 1] == 0x01 ? " CRC OK" : " CRC error"));
            return data;
        }

        // function 16 : 값이 모자라면 0, 남으면 버림
        private void WriteRegisters(int count, Action<SerialPort, byte[]> write)
        {
            // "1, 2 3" gives three values, so with 4 registers the fourth is sent as 0.
            string[] values = textBoxValues.Text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<byte> frame = Header(0x10, count);

            frame.Add((byte)(count * 2));
            for (int i = 0; i < count; i++)
            {
                // ushort.Parse throws outside 0..65535, and Run logs it.
                ushort value = i < values.Length ? ushort.Parse(values[i]) : (ushort)0;
                frame.Add((byte)(value >> 8));
                frame.Add((byte)value);
            }
            // The function 16 echo holds slave, function, address, count and CRC, which makes 8
            // bytes.
            Exchange(write, Frame(frame), 8);
            Log(_controller.ReceivedData_Func16(_port) ? "OK" : "failed");
        }

        // slave, function, 시작 주소, 레지스터 수
        private List<byte> Header(byte function, int count)
        {
            _command.SlaveAddress = byte.Parse(textBoxSlave.Text);
            _command.Function = function;
            ushort address = ushort.Parse(textBoxAddress.Text);

            return new List<byte> { _command.SlaveAddress, function, (byte)(address >> 8), (byte)address, (byte)(count >> 8), (byte)count };
        }

        // CRC를 붙인 프레임
        private byte[] Frame(List<byte> frame)
        {
            _command.CheckSum = CRC16.ComputeChecksum(frame.ToArray());
            frame.AddRange(_command.CheckSum);
            return _command.SendData = frame.ToArray();
        }

        // 남은 바이트를 버리고 보낸 뒤 응답 길이만큼 또는 timeout까지 기다림
        private void Exchange(Action<SerialPort, byte[]> write, byte[] frame, int replyLength)
        {
            if (_port.BytesToRead > 0)
            {
                // Leftover bytes would otherwise count toward the BytesToRead check below and be
                // taken as the start of the reply.
                _controller.ReceivedData_Modbus2(_port);
            }
            write(_port, frame);

            DateTime until = DateTime.Now.AddMilliseconds(_port.ReadTimeout);
            // Ends quietly at the timeout and blocks the calling thread meanwhile; a short reply
            // is left for the receive step to handle.
            while (_port.BytesToRead < replyLength && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }
        }

        // 예외는 로그에 남기고 창은 유지
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        private void Log(string line)
        {
            textBoxLog.AppendText(line + Environment.NewLine);
        }
    }
}
