/*
 * Computes the CRC-16 that Form1, the device program and the tests append to Modbus frames or
 * check against them.
 */
namespace WindowsFormsApplication1
{
    public static class CRC16
    {
        // Modbus RTU CRC-16 (초기값 0xFFFF, 다항식 0xA001), 하위 바이트 먼저
        public static byte[] ComputeChecksum(byte[] bytes)
        {
            ushort crc = 0xFFFF;

            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    // Shifting right and XORing 0xA001 feeds each byte in least significant bit
                    // first.
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
