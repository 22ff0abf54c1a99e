// Stand-in for Microchip's managed MCP2210 DLL (mcp2210_dll_m.dll) and the board behind it, so
// that the library builds and runs without the hardware. It holds only the members that
// cMCP2210 and Model call. On a host with the hardware, reference the real DLL instead.
//
// The board: one bridge, attached while Attached is true. Behind each gate-driver chip select a
// 16-bit register file: the frame { crc, 0xFF, 0, addr } reads register addr, any other 4-byte
// frame { crc, addr, high, low } writes it, and the reply carries in bytes 2 and 3 the register
// addressed by the previous frame on that chip select. The expander's 3-byte frames
// { opcode, register, value } are only recorded.
using System;
using System.Collections.Generic;
using System.Text;

namespace mcp2210_dll_m
{
    public static class MCP2210
    {
        public const int M_E_SUCCESS = 0;
        public const Byte M_MCP2210_SPI_MODE0 = 0;
        public const Byte M_MCP2210_SPI_MODE1 = 1;
        public const Byte M_MCP2210_VM_CONFIG = 0;
        public const Byte M_MCP2210_PIN_DES_GPIO = 0;
        public const Byte M_MCP2210_PIN_DES_CS = 1;

        const int mE_ERROR = -1;

        // Only a test clears it, to try the unplugged bridge.
        public static bool Attached = true;

        // The gate drivers' registers, by chip select pin and address.
        public static UInt16[,] Registers = new UInt16[9, 256];

        // Every frame sent, in order, with the pin of its chip select.
        public static List<KeyValuePair<uint, Byte[]>> Frames = new List<KeyValuePair<uint, Byte[]>>();

        // Bit n for GPn; a direction bit of 1 is an input.
        public static uint GpioDirections = 0x1FF;
        public static uint GpioLevels;

        static Byte[] mlast_address = new Byte[9];
        static uint mtransfer_size;

        public static int M_Mcp2210_GetConnectedDevCount(ushort vid, ushort pid)
        {
            return (Attached && vid == 0x04D8 && pid == 0x00DE) ? 1 : 0;
        }

        public static IntPtr M_Mcp2210_OpenByIndex(ushort vid, ushort pid, uint index, StringBuilder devPath, ref uint devPathsize)
        {
            return (index < M_Mcp2210_GetConnectedDevCount(vid, pid)) ? (IntPtr)1 : (IntPtr)(-1);
        }

        public static int M_Mcp2210_SetGpioConfig(IntPtr handle, Byte cfgSelector, Byte[] pGpioPinDes, uint dfltGpioOutput, uint dfltGpioDir, Byte rmtWkupEn, Byte intPinMd, Byte spiBusRelEn)
        {
            if (!Attached)
                return mE_ERROR;
            GpioDirections = dfltGpioDir;
            GpioLevels = dfltGpioOutput & ~dfltGpioDir;
            return M_E_SUCCESS;
        }

        public static int M_Mcp2210_SetGpioPinVal(IntPtr handle, uint gpioSetVal, ref uint pgpioPinVal)
        {
            if (!Attached)
                return mE_ERROR;
            // Inputs keep their level; only outputs follow.
            GpioLevels = (GpioLevels & GpioDirections) | (gpioSetVal & ~GpioDirections);
            pgpioPinVal = GpioLevels;
            return M_E_SUCCESS;
        }

        public static int M_Mcp2210_SetSpiConfig(IntPtr handle, Byte cfgSelector, ref uint pbaudRate, ref uint pidleCsVal, ref uint pactiveCsVal, ref uint pcsToDataDly, ref uint pdataToCsDly, ref uint pdataToDataDly, ref uint ptxferSize, ref Byte pspiMd)
        {
            if (!Attached)
                return mE_ERROR;
            mtransfer_size = ptxferSize;
            return M_E_SUCCESS;
        }

        public static int M_Mcp2210_xferSpiData(IntPtr handle, Byte[] pdataTx, Byte[] pdataRx, ref uint pbaudRate, ref uint ptxferSize, uint csmask)
        {
            // A transfer must have the size that the SPI configuration set.
            if (!Attached || ptxferSize != mtransfer_size || pdataTx.Length != ptxferSize)
                return mE_ERROR;
            uint cs = 0;
            while ((csmask >> (int)cs) > 1)
                cs++;
            Frames.Add(new KeyValuePair<uint, Byte[]>(cs, (Byte[])pdataTx.Clone()));

            if (ptxferSize == 3)
                return M_E_SUCCESS;

            Byte previous = mlast_address[cs];
            pdataRx[2] = (Byte)(Registers[cs, previous] >> 8);
            pdataRx[3] = (Byte)Registers[cs, previous];
            if (pdataTx[1] == 0xFF && pdataTx[2] == 0)
            {
                mlast_address[cs] = pdataTx[3];
            }
            else
            {
                mlast_address[cs] = pdataTx[1];
                Registers[cs, pdataTx[1]] = (UInt16)((pdataTx[2] << 8) | pdataTx[3]);
            }
            return M_E_SUCCESS;
        }
    }
}
