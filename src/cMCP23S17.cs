using mcp2210_dll_m;
using System;

namespace SmartSenseRegister
{
    /// <summary>
    /// The MCP23S17 GPIO expander on the bridge's SPI bus, at hardware address 0. A write is the
    /// 3-byte frame { 0x40 | hardware address << 1, register, value }.
    /// </summary>
    public class cMCP23S17
    {
        public enum IOn
        {
            IO0 = 0,
            IO1 = 1,
            IO2 = 2,
            IO3 = 3,
            IO4 = 4,
            IO5 = 5,
            IO6 = 6,
            IO7 = 7
        };

        public enum BANK
        {
            BANKA = 0,
            BANKB = 1
        };

        const Byte mWRITE_OPCODE = 0x40;
        // Port B's register follows port A's.
        const Byte mIODIRA = 0x00;
        const Byte mOLATA = 0x14;

        private cMCP2210 mbridge;
        private CSn mchip_select;
        // Output latches of port A and port B.
        private Byte[] mlatch = new Byte[2];

        public cMCP23S17(cMCP2210 bridge, CSn chip_select)
        {
            mbridge = bridge;
            mchip_select = chip_select;
        }

        /// <summary>
        /// Outputs: port A IO2 to IO4 (SI1, SI2, INP of the low side), port B IO2 and IO3 (reset of
        /// the high and the low side). A direction bit of 1 is an input.
        /// </summary>
        public void configure_gpios()
        {
            writeRegister(mIODIRA, 0xE3);
            writeRegister(mIODIRA + 1, 0xF3);
        }

        /// <summary>
        /// Sets that one bit of the port's output latch (0 is low, anything else high) and writes
        /// the port.
        /// </summary>
        public void writeGPIOx(IOn pin, BANK bank, Byte value)
        {
            if (value == 0)
                mlatch[(int)bank] &= (Byte)~(1 << (int)pin);
            else
                mlatch[(int)bank] |= (Byte)(1 << (int)pin);

            writeRegister((Byte)(mOLATA + (int)bank), mlatch[(int)bank]);
        }

        private void writeRegister(Byte register, Byte value)
        {
            // The transfer size is set before each frame, since the gate drivers use 4-byte frames.
            mbridge.Spi_config(1000000, MCP2210.M_MCP2210_SPI_MODE0, 3);
            mbridge.Spi_transmit(new Byte[] { mWRITE_OPCODE, register, value }, (uint)mchip_select);
        }
    }
}
