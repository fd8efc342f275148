// 로봇 컨트롤러 보드의 stand-in: 실제 보드 대신 시리얼 포트(socat pty 한쪽)에서 Modbus RTU에 답한다.
// 사용법: Device.exe <포트> [slave 주소, 기본 1]
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using WindowsFormsApplication1;

namespace Device
{
    static class Program
    {
        // 레지스터 i는 처음에 i
        static ushort[] _registers = Enumerable.Range(0, 65536).Select(i => (ushort)i).ToArray();

        static void Main(string[] args)
        {
            byte slave = args.Length > 1 ? byte.Parse(args[1]) : (byte)1;
            SerialPort port = new SerialPort(args[0], 9600) { ReadTimeout = 20 };
            port.Open();

            List<byte> frame = new List<byte>();
            while (true)
            {
                try
                {
                    frame.Add((byte)port.ReadByte());
                    continue;
                }
                catch (TimeoutException)
                {
                }
                // 수신이 멈추면 프레임 끝
                if (frame.Count > 0)
                {
                    byte[] reply = Answer(frame.ToArray(), slave);
                    if (reply != null)
                    {
                        port.Write(reply, 0, reply.Length);
                    }
                    frame.Clear();
                }
            }
        }

        // 다른 slave 주소나 CRC 오류에는 답하지 않음
        static byte[] Answer(byte[] frame, byte slave)
        {
            if (frame.Length < 8 || frame[0] != slave || !CRC16.ComputeChecksum(frame.Take(frame.Length - 2).ToArray()).SequenceEqual(frame.Skip(frame.Length - 2)))
            {
                return null;
            }
            int address = frame[2] << 8 | frame[3];
            int count = frame[4] << 8 | frame[5];
            List<byte> reply = new List<byte> { frame[0], frame[1] };

            if (frame[1] == 3 || frame[1] == 4)
            {
                reply.Add((byte)(count * 2));
                for (int i = 0; i < count; i++)
                {
                    ushort value = _registers[(address + i) & 0xFFFF];
                    reply.Add((byte)(value >> 8));
                    reply.Add((byte)value);
                }
            }
            else if (frame[1] == 16)
            {
                for (int i = 0; i < count; i++)
                {
                    _registers[(address + i) & 0xFFFF] = (ushort)(frame[7 + 2 * i] << 8 | frame[8 + 2 * i]);
                }
                reply.AddRange(frame.Skip(2).Take(4));
            }
            else
            {
                return null;
            }
            reply.AddRange(CRC16.ComputeChecksum(reply.ToArray()));
            return reply.ToArray();
        }
    }
}
