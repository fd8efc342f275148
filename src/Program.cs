/*
 * Runs a Windows Forms app that pairs a view with a controller, and the controller frames raw
 * serial-port traffic as fixed-length writes and fixed-layout responses checked with CRC16. Main
 * builds the form and the controller, and the controller registers itself with the form through
 * IFormView.SetController before the message loop starts. The receive methods that return byte
 * arrays read once into a fresh local buffer, compute CRC16 over the bytes before a two-byte
 * checksum, and compare the results. They then copy selected payload bytes, starting at offset 3,
 * into a new array whose last byte is 1 on a match and 0 otherwise. Each call works only on its
 * own buffer and its own CommandSender, which holds the computed checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;


namespace WindowsFormsApplication1
{
    /// <summary>
    /// Entry point; STAThread is required because Windows Forms controls need a single-threaded
    /// apartment.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The view is created first because MainController's constructor immediately calls
            // SetController on it, so Form1 has to implement IFormView.
            Form1 form_view = new Form1();
            
            // The local is not used again in Main; constructing the controller is what links it to
            // the view.
            MainController controller = new MainController(form_view);

            // Blocks on the UI message loop until the form closes, and Main returns after that.
            Application.Run(form_view);
        }
    }

    /// <summary>
    /// Owns the serial framing logic; every method takes the SerialPort as an argument instead of
    /// holding one, so the caller decides which port is used and when.
    /// </summary>
    public class MainController : IMainInterface
    {
        /// <summary>
        /// Assigned once in the constructor and not reassigned anywhere in the class.
        /// </summary>
        private IFormView _formView;
        byte[] result = new byte[8];

        //생성자 초기화
        public MainController(IFormView formView)
        {
            // Stored before SetController so the controller's state is complete by the time the
            // view receives it.
            _formView = formView;
            //view에게도 알려줌
            _formView.SetController(this);
        }

        /// <summary>
        /// Expects a 97-byte frame: CRC input at offsets 0 to 94 and the received checksum at
        /// offsets 95 and 96. It returns 69 bytes when the CRC matches and 37 bytes when it does
        /// not.
        /// </summary>
        public byte[] ReceivedData_Modbus(SerialPort port)
        {
            List<byte> result = new List<byte>();

            // BytesToRead is sampled once, so bytes that arrive after this point stay in the port
            // for a later read.
            int btNum = port.BytesToRead;

            // The unfilled positions of the 120-byte buffer stay zero and still take part in the
            // CRC and the copies below when fewer than 97 bytes were available.
            byte[] return_Data = new byte[120];
            byte data_Check = 0x00;

            CommandSender command = new CommandSender();
            // A single Read call capped at the buffer size. Its return value is not checked, so
            // the offsets below assume the whole frame was already waiting.
            port.Read(return_Data, 0, Math.Min(btNum, return_Data.Length));

            // Offsets 0 to 94 are gathered in order, 95 bytes, as the input to CRC16.
            result.Add(return_Data[0]);
            result.Add(return_Data[1]);
            result.Add(return_Data[2]);
            result.Add(return_Data[3]);
            result.Add(return_Data[4]);
            result.Add(return_Data[5]);
            result.Add(return_Data[6]);
            result.Add(return_Data[7]);
            result.Add(return_Data[8]);
            result.Add(return_Data[9]);
            result.Add(return_Data[10]);
            result.Add(return_Data[11]);
            result.Add(return_Data[12]);
            result.Add(return_Data[13]);
            result.Add(return_Data[14]);
            result.Add(return_Data[15]);
            result.Add(return_Data[16]);
            result.Add(return_Data[17]);
            result.Add(return_Data[18]);
            result.Add(return_Data[19]);
            result.Add(return_Data[20]);
            result.Add(return_Data[21]);
            result.Add(return_Data[22]);
            result.Add(return_Data[23]);
            result.Add(return_Data[24]);
            result.Add(return_Data[25]);
            result.Add(return_Data[26]);
            result.Add(return_Data[27]);
            result.Add(return_Data[28]);
            result.Add(return_Data[29]);
            result.Add(return_Data[30]);
            result.Add(return_Data[31]);
            result.Add(return_Data[32]);
            result.Add(return_Data[33]);
            result.Add(return_Data[34]);
            result.Add(return_Data[35]);
            result.Add(return_Data[36]);
            result.Add(return_Data[37]);
            result.Add(return_Data[38]);
            result.Add(return_Data[39]);
            result.Add(return_Data[40]);
            result.Add(return_Data[41]);
            result.Add(return_Data[42]);
            result.Add(return_Data[43]);
            result.Add(return_Data[44]);
            result.Add(return_Data[45]);
            result.Add(return_Data[46]);
            result.Add(return_Data[47]);
            result.Add(return_Data[48]);
            result.Add(return_Data[49]);
            result.Add(return_Data[50]);
            result.Add(return_Data[51]);
            result.Add(return_Data[52]);
            result.Add(return_Data[53]);
            result.Add(return_Data[54]);
            result.Add(return_Data[55]);
            result.Add(return_Data[56]);
            result.Add(return_Data[57]);
            result.Add(return_Data[58]);
            result.Add(return_Data[59]);
            result.Add(return_Data[60]);
            result.Add(return_Data[61]);
            result.Add(return_Data[62]);
            result.Add(return_Data[63]);
            result.Add(return_Data[64]);
            result.Add(return_Data[65]);
            result.Add(return_Data[66]);
            result.Add(return_Data[67]);
            result.Add(return_Data[68]);
            result.Add(return_Data[69]);
            result.Add(return_Data[70]);
            result.Add(return_Data[71]);
            result.Add(return_Data[72]);
            result.Add(return_Data[73]);
            result.Add(return_Data[74]);
            result.Add(return_Data[75]);
            result.Add(return_Data[76]);
            result.Add(return_Data[77]);
            result.Add(return_Data[78]);
            result.Add(return_Data[79]);
            result.Add(return_Data[80]);
            result.Add(return_Data[81]);
            result.Add(return_Data[82]);
            result.Add(return_Data[83]);
            result.Add(return_Data[84]);
            result.Add(return_Data[85]);
            result.Add(return_Data[86]);
            result.Add(return_Data[87]);
            result.Add(return_Data[88]);
            result.Add(return_Data[89]);
            result.Add(return_Data[90]);
            result.Add(return_Data[91]);
            result.Add(return_Data[92]);
            result.Add(return_Data[93]);
            result.Add(return_Data[94]);


            // A new CommandSender is used only to carry the computed checksum into the comparison
            // below.
            command.CheckSum = CRC16.ComputeChecksum(result.ToArray());


            // Both bytes must match in order: CheckSum[0] against offset 95 and CheckSum[1]
            // against offset 96.
            if ((command.CheckSum[0] == return_Data[95]) && (command.CheckSum[1] == return_Data[96]))
            {
                data_Check = 0x01;

                // The 69-byte layout skips offsets 0 to 2 and copies offsets 3 to 18 contiguously
                // into data[0] to data[15].
                byte[] data = new byte[69];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                // From offset 24 to 54 only even offsets are taken, which is 16 bytes: data[16] is
                // return_Data[24] and data[31] is return_Data[54]. Offsets 19 to 23 and the odd
                // ones in between are dropped.
                data[16] = return_Data[24];
                data[17] = return_Data[26];
                data[18] = return_Data[28];
                data[19] = return_Data[30];
                data[20] = return_Data[32];
                data[21] = return_Data[34];
                data[22] = return_Data[36];
                data[23] = return_Data[38];
                data[24] = return_Data[40];
                data[25] = return_Data[42];
                data[26] = return_Data[44];
                data[27] = return_Data[46];
                data[28] = return_Data[48];
                data[29] = return_Data[50];
                data[30] = return_Data[52];
                data[31] = return_Data[54];
                // Offsets 55 to 87 are copied contiguously, 33 bytes, into data[32] to data[64].
                data[32] = return_Data[55];
                data[33] = return_Data[56];
                data[34] = return_Data[57];
                data[35] = return_Data[58];
                data[36] = return_Data[59];
                data[37] = return_Data[60];
                data[38] = return_Data[61];
                data[39] = return_Data[62];
                data[40] = return_Data[63];
                data[41] = return_Data[64];
                data[42] = return_Data[65];
                data[43] = return_Data[66];
                data[44] = return_Data[67];
                data[45] = return_Data[68];
                data[46] = return_Data[69];
                data[47] = return_Data[70];
                data[48] = return_Data[71];
                data[49] = return_Data[72];
                data[50] = return_Data[73];
                data[51] = return_Data[74];
                data[52] = return_Data[75];
                data[53] = return_Data[76];
                data[54] = return_Data[77];
                data[55] = return_Data[78];
                data[56] = return_Data[79];
                data[57] = return_Data[80];
                data[58] = return_Data[81];
                data[59] = return_Data[82];
                data[60] = return_Data[83];
                data[61] = return_Data[84];
                data[62] = return_Data[85];
                data[63] = return_Data[86];
                data[64] = return_Data[87];
                // Offsets 90, 92 and 94 end the payload, and offsets 88, 89, 91 and 93 are
                // dropped.
                data[65] = return_Data[90];
                data[66] = return_Data[92];
                data[67] = return_Data[94];
                // The flag is always the final element, here at index 68.
                data[68] = data_Check;

                return data;
            }
            else                                        //CRC불일치
            {
                data_Check = 0x00;

                // The mismatch result is only 37 bytes, so its flag sits at index 36 instead of
                // 68. Callers must read data[data.Length - 1] or check the length to tell the two
                // branches apart.
                byte[] data = new byte[37];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                // The same even-offset pattern as the matching branch fills data[16] to data[31].
                data[16] = return_Data[24];
                data[17] = return_Data[26];
                data[18] = return_Data[28];
                data[19] = return_Data[30];
                data[20] = return_Data[32];
                data[21] = return_Data[34];
                data[22] = return_Data[36];
                data[23] = return_Data[38];
                data[24] = return_Data[40];
                data[25] = return_Data[42];
                data[26] = return_Data[44];
                data[27] = return_Data[46];
                data[28] = return_Data[48];
                data[29] = return_Data[50];
                data[30] = return_Data[52];
                data[31] = return_Data[54];
                // After offset 55 only offsets 58, 60 and 62 are kept, unlike the matching branch,
                // which copies 55 through 87 in full.
                data[32] = return_Data[55];
                data[33] = return_Data[58];
                data[34] = return_Data[60];
                data[35] = return_Data[62];
                data[36] = data_Check;

                return data;
            }
        }

        /// <summary>
        /// Expects a 21-byte frame: CRC input at offsets 0 to 18 and the checksum at offsets 19 and
        /// 20. Both branches return the same 17-byte shape.
        /// </summary>
        public byte[] ReceivedData_Analog(SerialPort port)
        {
            List<byte> result = new List<byte>();

            // Sampled once, as in ReceivedData_Modbus; anything that arrives later stays queued in
            // the port.
            int btNum = port.BytesToRead;

            // A 30-byte buffer; positions beyond what Read filled stay zero.
            byte[] return_Data = new byte[30];
            byte data_Check = 0x00;

            CommandSender command = new CommandSender();
            port.Read(return_Data, 0, Math.Min(btNum, return_Data.Length));

            result.Add(return_Data[0]);
            result.Add(return_Data[1]);
            result.Add(return_Data[2]);
            result.Add(return_Data[3]);
            result.Add(return_Data[4]);
            result.Add(return_Data[5]);
            result.Add(return_Data[6]);
            result.Add(return_Data[7]);
            result.Add(return_Data[8]);
            result.Add(return_Data[9]);
            result.Add(return_Data[10]);
            result.Add(return_Data[11]);
            result.Add(return_Data[12]);
            result.Add(return_Data[13]);
            result.Add(return_Data[14]);
            result.Add(return_Data[15]);
            result.Add(return_Data[16]);
            result.Add(return_Data[17]);
            result.Add(return_Data[18]);


            // The checksum covers offsets 0 to 18, which are 19 bytes.
            command.CheckSum = CRC16.ComputeChecksum(result.ToArray());


            // CheckSum[0] is compared with offset 19 and CheckSum[1] with offset 20.
            if ((command.CheckSum[0] == return_Data[19]) && (command.CheckSum[1] == return_Data[20]))
            {
                data_Check = 0x01;

                // Offsets 3 to 18 go to data[0] to data[15], and data[16] holds the flag.
                byte[] data = new byte[17];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                data[16] = data_Check;

                return data;
            }
            else                                        //CRC불일치
            {
                data_Check = 0x00;

                // Same length and layout as the matching branch, so only data[16] tells a caller
                // whether the checksum held.
                byte[] data = new byte[17];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                data[16] = data_Check;

                return data;
            }
        }

        /// <summary>
        /// Waits for exactly 8 response bytes, then accepts them only if the CRC over the first 6
        /// bytes matches bytes 6 and 7 and byte 1 equals 0x10.
        /// </summary>
        public bool ReceivedData_Func16(SerialPort port)
        {
            List<byte> result = new List<byte>();

            byte[] return_Data = new byte[50];

            CommandSender command = new CommandSender();
            // Counts the bytes received so far. Each Read continues at that offset, so earlier
            // bytes are never overwritten.
            int read = 0;
            while (read < 8)                            //응답 8바이트가 모두 올 때까지
            {
                // SerialPort.Read may return fewer bytes than requested. Asking for 8 - read stops
                // the loop from taking more than 8 bytes, and it blocks, or throws
                // TimeoutException if ReadTimeout is set, while nothing arrives.
                read += port.Read(return_Data, read, 8 - read);
            }

            result.Add(return_Data[0]);
            result.Add(return_Data[1]);
            result.Add(return_Data[2]);
            result.Add(return_Data[3]);
            result.Add(return_Data[4]);
            result.Add(return_Data[5]);


            command.CheckSum = CRC16.ComputeChecksum(result.ToArray());


            // For example, a frame with a correct CRC whose byte 1 is 0x90 still returns false,
            // because the function byte must be exactly 0x10.
            if ((command.CheckSum[0] == return_Data[6]) && (command.CheckSum[1] == return_Data[7]) && (return_Data[1] == 0x10))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads up to 100 bytes that are already waiting into a local buffer and returns nothing,
        /// so those bytes are removed from the port's input without being examined.
        /// </summary>
        public void ReceivedData_Modbus2(SerialPort port)
        {
            int btNum = port.BytesToRead;

            byte[] return_Data = new byte[100];

            port.Read(return_Data, 0, Math.Min(btNum, return_Data.Length));
        }

        /// <summary>
        /// Expects a 37-byte frame: CRC input at offsets 0 to 34 and the checksum at offsets 35 and
        /// 36. A match yields 33 bytes and a mismatch yields 17.
        /// </summary>
        public byte[] ReceivedData_Modbus1(SerialPort port)
        {
            List<byte> result = new List<byte>();

            int btNum = port.BytesToRead;

            byte[] return_Data = new byte[80];
            byte data_Check = 0x00;

            CommandSender command = new CommandSender();
            // Read up to 80 bytes once, with the same single-call assumption as the other receive
            // methods.
            port.Read(return_Data, 0, Math.Min(btNum, return_Data.Length));

            result.Add(return_Data[0]);
            result.Add(return_Data[1]);
            result.Add(return_Data[2]);
            result.Add(return_Data[3]);
            result.Add(return_Data[4]);
            result.Add(return_Data[5]);
            result.Add(return_Data[6]);
            result.Add(return_Data[7]);
            result.Add(return_Data[8]);
            result.Add(return_Data[9]);
            result.Add(return_Data[10]);
            result.Add(return_Data[11]);
            result.Add(return_Data[12]);
            result.Add(return_Data[13]);
            result.Add(return_Data[14]);
            result.Add(return_Data[15]);
            result.Add(return_Data[16]);
            result.Add(return_Data[17]);
            result.Add(return_Data[18]);
            result.Add(return_Data[19]);
            result.Add(return_Data[20]);
            result.Add(return_Data[21]);
            result.Add(return_Data[22]);
            result.Add(return_Data[23]);
            result.Add(return_Data[24]);
            result.Add(return_Data[25]);
            result.Add(return_Data[26]);
            result.Add(return_Data[27]);
            result.Add(return_Data[28]);
            result.Add(return_Data[29]);
            result.Add(return_Data[30]);
            result.Add(return_Data[31]);
            result.Add(return_Data[32]);
            result.Add(return_Data[33]);
            result.Add(return_Data[34]);


            // The checksum covers offsets 0 to 34, which are 35 bytes.
            command.CheckSum = CRC16.ComputeChecksum(result.ToArray());


            if ((command.CheckSum[0] == return_Data[35]) && (command.CheckSum[1] == return_Data[36]))
            {
                data_Check = 0x01;

                // Offsets 3 to 34 are copied contiguously, 32 bytes, into data[0] to data[31], and
                // the flag goes in data[32].
                byte[] data = new byte[33];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                data[16] = return_Data[19];
                data[17] = return_Data[20];
                data[18] = return_Data[21];
                data[19] = return_Data[22];
                data[20] = return_Data[23];
                data[21] = return_Data[24];
                data[22] = return_Data[25];
                data[23] = return_Data[26];
                data[24] = return_Data[27];
                data[25] = return_Data[28];
                data[26] = return_Data[29];
                data[27] = return_Data[30];
                data[28] = return_Data[31];
                data[29] = return_Data[32];
                data[30] = return_Data[33];
                data[31] = return_Data[34];
                data[32] = data_Check;

                return data;
            }
            else                                        //CRC불일치
            {
                data_Check = 0x00;

                // On a mismatch only offsets 3 to 18 are returned, plus a zero flag at data[16].
                // The result has the same shape as ReceivedData_Analog's, so the length and the
                // last byte are the only way to tell the two cases apart.
                byte[] data = new byte[17];

                data[0] = return_Data[3];
                data[1] = return_Data[4];
                data[2] = return_Data[5];
                data[3] = return_Data[6];
                data[4] = return_Data[7];
                data[5] = return_Data[8];
                data[6] = return_Data[9];
                data[7] = return_Data[10];
                data[8] = return_Data[11];
                data[9] = return_Data[12];
                data[10] = return_Data[13];
                data[11] = return_Data[14];
                data[12] = return_Data[15];
                data[13] = return_Data[16];
                data[14] = return_Data[17];
                data[15] = return_Data[18];
                data[16] = data_Check;

                return data;
            }
        }

        /// <summary>
        /// Writes exactly the first 8 bytes. SerialPort.Write throws ArgumentException if data is
        /// shorter, and any bytes past index 7 are not sent.
        /// </summary>
        public void SendData(SerialPort port, byte[] data)
        {
            port.Write(data, 0, 8);
        }

        /// <summary>
        /// Writes exactly 41 bytes, so data needs at least 41 elements, and any extra elements are
        /// not sent.
        /// </summary>
        public void Write_Multi(SerialPort port, byte[] data)
        {
            port.Write(data, 0, 41);
        }

        /// <summary>
        /// Writes exactly 17 bytes from the start of data, and a shorter array makes Write throw.
        /// </summary>
        public void Write_Config(SerialPort port, byte[] data)
        {
            port.Write(data, 0, 17);
        }

        /// <summary>
        /// Writes exactly 25 bytes from the start of data, and a shorter array makes Write throw.
        /// </summary>
        public void Write_Type(SerialPort port, byte[] data)
        {
            port.Write(data, 0, 25);
        }

        /// <summary>
        /// Sends the same 41-byte count as Write_Multi.
        /// </summary>
        public void Write_Multi1(SerialPort port, byte[] data)
        {
            port.Write(data, 0, 41);
        }

        /// <summary>
        /// StructuralEqualityComparer compares the arrays element by element, so two distinct
        /// arrays with the same length and the same bytes give true.
        /// </summary>
        private bool ByteArrayCompare(byte[] a1, byte[] a2)
        {
            return System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(a1, a2);
        }
    }

    /// <summary>
    /// A settable property bag. In this file only CheckSum is assigned, to hold the CRC16 result
    /// that each receive method compares against the frame.
    /// </summary>
    public class CommandSender
    {
        private byte slaveAddress;
        private byte function;
        private byte[] sendData;
        private byte[] checkSum;
        private byte[] data_Analog;
        private byte[] data_Modbus;
        private byte[] data_ModbusAddr256;

        public byte SlaveAddress { get => slaveAddress; set => slaveAddress = value; }
        public byte Function { get => function; set => function = value; }
        public byte[] SendData { get => sendData; set => sendData = value; }
        public byte[] CheckSum { get => checkSum; set => checkSum = value; }
        public byte[] Data_Analog { get => data_Analog; set => data_Analog = value; }
        public byte[] Data_Modbus { get => data_Modbus; set => data_Modbus = value; }
        public byte[] Data_ModbusAddr256 { get => data_ModbusAddr256; set => data_ModbusAddr256 = value; }
    }

    /// <summary>
    /// Lets the view receive its controller. SetController is the only member, and MainController's
    /// constructor calls it once.
    /// </summary>
    public interface IFormView
    { // view를 위한 인터페이스
        void SetController(MainController mainController);
    }

    /// <summary>
    /// Lists five of MainController's public methods. Write_Type, Write_Multi1,
    /// ReceivedData_Analog, ReceivedData_Modbus1 and ReceivedData_Modbus2 are reachable only
    /// through the MainController type.
    /// </summary>
    public interface IMainInterface
    {
        void SendData(SerialPort port, byte[] data);
        void Write_Multi(SerialPort port, byte[] data);
        void Write_Config(SerialPort port, byte[] data);
        byte[] ReceivedData_Modbus(SerialPort port);
        bool ReceivedData_Func16(SerialPort port);
    }
}
