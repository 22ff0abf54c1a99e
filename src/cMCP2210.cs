using mcp2210_dll_m;
using System;
using System.Text;

namespace SmartSenseRegister
{
    public enum GPx_state : byte
    {
        LOW = 0,
        HIGH = 1
    };

    public enum TryConnect_result
    {
        connection_established,
        no_device_found
    };

    /// <summary>
    /// The bridge's chip-select pins; the value is the GP pin number.
    /// </summary>
    public enum CSn : uint
    {
        CS0 = 0,
        CS1 = 1,
        CS2 = 2,
        CS3 = 3,
        CS4 = 4
    };

    /// <summary>
    /// The MCP2210 USB-to-SPI bridge, over Microchip's managed DLL. GP0 to GP4 are chip selects,
    /// GP5 to GP7 drive SI1, SI2 and INP of the high side.
    /// </summary>
    public class cMCP2210
    {
        public enum GPx
        {
            GP0 = 0,
            GP1 = 1,
            GP2 = 2,
            GP3 = 3,
            GP4 = 4,
            GP5 = 5,
            GP6 = 6,
            GP7 = 7,
            GP8 = 8
        };

        const ushort mVID = 0x04D8;
        const ushort mPID = 0x00DE;

        private IntPtr mhandle;
        private uint mbitrate;
        // Output levels as last set, bit n for GPn.
        private uint mgpio_levels;

        /// <summary>
        /// Opens the first attached bridge.
        /// </summary>
        public TryConnect_result TryConnect()
        {
            if (MCP2210.M_Mcp2210_GetConnectedDevCount(mVID, mPID) < 1)
                return TryConnect_result.no_device_found;

            StringBuilder device_path = new StringBuilder(256);
            uint device_path_size = (uint)device_path.Capacity;
            mhandle = MCP2210.M_Mcp2210_OpenByIndex(mVID, mPID, 0, device_path, ref device_path_size);
            return TryConnect_result.connection_established;
        }

        /// <summary>
        /// Chip-select pins as chip selects, GP5 to GP7 as outputs driven low, GP8 as input.
        /// </summary>
        public void configGPIO()
        {
            Byte[] pin_designation = new Byte[9];
            for (int pin = 0; pin < 9; pin++)
                pin_designation[pin] = (pin <= (int)CSn.CS4) ? MCP2210.M_MCP2210_PIN_DES_CS : MCP2210.M_MCP2210_PIN_DES_GPIO;

            mgpio_levels = 0;
            // A direction bit of 1 is an input; bits 5 to 7 are 0.
            MCP2210.M_Mcp2210_SetGpioConfig(mhandle, MCP2210.M_MCP2210_VM_CONFIG, pin_designation, mgpio_levels, 0x11F, 0, 0, 0);
        }

        /// <summary>
        /// Chip selects idle high and go low during a transfer; returns the DLL's result code.
        /// </summary>
        public int Spi_config(uint bitrate, Byte mode, uint bytes_per_transfer)
        {
            uint idle_cs = 0x1FF;
            uint active_cs = 0;
            uint cs_to_data_delay = 0;
            uint data_to_cs_delay = 0;
            uint data_to_data_delay = 0;
            mbitrate = bitrate;
            return MCP2210.M_Mcp2210_SetSpiConfig(mhandle, MCP2210.M_MCP2210_VM_CONFIG, ref bitrate, ref idle_cs, ref active_cs,
                ref cs_to_data_delay, ref data_to_cs_delay, ref data_to_data_delay, ref bytes_per_transfer, ref mode);
        }

        /// <summary>
        /// One transfer on the chip select at GP pin cs_pin; returns the bytes received.
        /// </summary>
        public Byte[] Spi_transmit(Byte[] data, uint cs_pin)
        {
            Byte[] received = new Byte[data.Length];
            uint transfer_size = (uint)data.Length;
            MCP2210.M_Mcp2210_xferSpiData(mhandle, data, received, ref mbitrate, ref transfer_size, 1u << (int)cs_pin);
            return received;
        }

        public void setGPO(GPx pin, GPx_state state)
        {
            if (state == GPx_state.HIGH)
                mgpio_levels |= 1u << (int)pin;
            else
                mgpio_levels &= ~(1u << (int)pin);

            uint pin_levels = 0;
            MCP2210.M_Mcp2210_SetGpioPinVal(mhandle, mgpio_levels, ref pin_levels);
        }
    }
}
