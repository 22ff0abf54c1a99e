/*
 * Drives one register-mapped device over SPI through a USB-to-SPI bridge and a GPIO expander, and
 * keeps a cached copy of every register. A background worker reads all registers, once or on a
 * fixed interval. It stores each reply in the Register objects, caches a few status fields for the
 * UI, and raises ReadAllRegistersCompleted after each cycle. In the other direction, every
 * register's RegisterContentUpdatedByValueChange event is wired to an SPI write, so a field edit
 * or a loaded XML file reaches the chip at once. All bridge and expander traffic runs under the
 * lock object handed in by the caller, so other code holding the same lock never interleaves with
 * a transfer.
 */
using mcp2210_dll_m;
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.ComponentModel;
using System.Threading;
using SmartSenseRegister;
using System.Xml.Serialization;
using System.Windows;
using System.IO;

namespace WPFControl
{
    /// <summary>
    /// Requested levels of the SI1, SI2 and INP inputs; UpdatePins routes them to bridge pins or
    /// expander pins depending on the driver side.
    /// </summary>
    public struct Pins
    {
        public GPx_state SI1_state;
        public GPx_state SI2_state;
        public GPx_state INP_state;
        /// <summary>
        /// Maps each flag to HIGH when true and LOW when false, so new Pins(false, false, false)
        /// asks for all three lines low.
        /// </summary>
        public Pins(bool si1_state, bool si2_state, bool inp_state)
        {
            SI1_state = si1_state ? GPx_state.HIGH : GPx_state.LOW;
            SI2_state = si2_state ? GPx_state.HIGH : GPx_state.LOW;
            INP_state = inp_state ? GPx_state.HIGH : GPx_state.LOW;
        }
    }

    public class Model
    {
        // public members
        public ObservableCollection<Register> AllRegisters; //all registers including: settings registers, status registers, protection registers....
        /// <summary>
        /// Used only as the XmlSerializer payload: serializeRegisters refills it, and
        /// deserializeRegisters replaces it with the loaded list.
        /// </summary>
        private ObservableCollection<xmlRegister> xmlAllRegisters;
        /// <summary>
        /// NFLTstate, RDYstate, activeOPM and flybackSTATE return values cached during the last
        /// read cycle. They keep their defaults (false or null) until a cycle has passed STATUSP
        /// and DIAGFLY.
        /// </summary>
        public Boolean NFLTstate
        {
            get { return _NFLTstate; }
        }

        public Boolean RDYstate
        {
            get { return _RDYstate; }
        }

        public FieldValue activeOPM
        {
            get { return _activeOPM; }
        }

        public FieldValue flybackSTATE
        {
            get { return _flybackSTATE; }
        }

        /// <summary>
        /// Chooses which pins TriggerReset and UpdatePins drive.
        /// </summary>
        public enum DRIVER : byte
        {
            LOWSIDE = 0,
            HIGHSIDE = 1
        };
        


        // private members
        private object mspi_lock;
        private cMCP23S17 mgpio_expander;
        private cMCP2210 musb_spi_bridge;

        /// <summary>
        /// When true, read and write frames carry a CRC from CalculateCRC; when false they carry
        /// the fixed byte 0xF1. The flag is read on every transfer, so a change applies to the next
        /// one.
        /// </summary>
        public bool mCRC_activated;
        /// <summary>
        /// Cast to uint and passed as the chip-select pin on every transfer.
        /// </summary>
        private CSn mactive_chip_select;
        public DRIVER mdriver;

        /// <summary>
        /// Pause in milliseconds after each pass when reading periodically; a single read ignores
        /// it.
        /// </summary>
        public uint readintervall_ms;

        Boolean _NFLTstate;
        Boolean _RDYstate;

        FieldValue _activeOPM;
        FieldValue _flybackSTATE;

        /// <summary>
        /// Supplies the register set, including the CTRL, STATUSP and DIAGFLY registers that this
        /// class looks up by address or field name.
        /// </summary>
        DeviceRegisters mregisters;

        // readall registers worker
        private BackgroundWorker workerReadAllRegisters;
        public event EventHandler ReadAllRegistersCompleted;

        /// <summary>
        /// The worker supports cancellation, which readallRegisters uses to stop a periodic loop.
        /// It also reports progress, which carries each finished cycle out as
        /// ReadAllRegistersCompleted. Write hooks are attached last, after AllRegisters has been
        /// taken from the DeviceRegisters instance.
        /// </summary>
        public Model(cMCP2210 usb_spi_bridge, cMCP23S17 gpio_expander, CSn active_chip_select, Object spi_lock, DRIVER driver)
        {
            mgpio_expander = gpio_expander;
            musb_spi_bridge = usb_spi_bridge;
            mCRC_activated = false;
            mactive_chip_select = active_chip_select;
            mspi_lock = spi_lock;
            mdriver = driver;

            mregisters = new DeviceRegisters();
            AllRegisters = mregisters.AllRegisters;
            xmlAllRegisters = new ObservableCollection<xmlRegister>();

            workerReadAllRegisters = new BackgroundWorker();
            workerReadAllRegisters.WorkerSupportsCancellation = true;
            workerReadAllRegisters.WorkerReportsProgress = true;
            workerReadAllRegisters.DoWork += readAllRegistersWrapper;
            workerReadAllRegisters.ProgressChanged += readAllRegisters_CycleCompleted;

            subscribeRegisterUpdates();
        }

        public void DumpRegistersXML()
        {
            mregisters.DumpRegistersXML();
        }

        /// <summary>
        /// Saves only read/write registers, using their cached content rather than a fresh read;
        /// the file at path is overwritten.
        /// </summary>
        public void serializeRegisters(String path)
        {
            XmlSerializer xmlserializer = new XmlSerializer(typeof(ObservableCollection<xmlRegister>));
            xmlAllRegisters.Clear();
            foreach (Register thisRegister in AllRegisters)
                if (thisRegister.AccessLevel == accessibility.readwrite)
                    xmlAllRegisters.Add(new xmlRegister
                    {
                        address = thisRegister.Address,
                        content = thisRegister.content,
                        name = thisRegister.Name
                    });

            using (StreamWriter writer = new StreamWriter(path))
            {
                xmlserializer.Serialize(writer, xmlAllRegisters);
            }
        }

        /// <summary>
        /// Before applying saved values, this drives INP, SI1 and SI2 low and sets the CTRL field
        /// SPICE to 1; each of these reaches the hardware at once. Saved entries are matched to
        /// registers by address only. Unknown addresses are skipped, and if an address appears
        /// twice the later entry is written last.
        /// </summary>
        public void deserializeRegisters(String path)
        {
            XmlSerializer xmlserializer = new XmlSerializer(typeof(ObservableCollection<xmlRegister>));
            xmlAllRegisters.Clear();

            using (StreamReader reader = new StreamReader(path))
            {
                xmlAllRegisters = (ObservableCollection<xmlRegister>)xmlserializer.Deserialize(reader);
                reader.Close();
            }


            // clear INP, SI1, SI2 and Chip Select
            UpdatePins(new Pins(false, false, false), new EventArgs());

            // Setting the field raises its change event, which rebuilds CTRL's content and writes
            // CTRL over SPI through WriteToRegisterWrapper.
            foreach(RegisterField field in mregisters.CTRL.Fields)
            {
                if (field.FieldString == "SPICE")
                    field.SelectedNumValue = 1;
            }

            foreach (xmlRegister thisXmlRegister in xmlAllRegisters)
            {
                foreach (Register thisRegister in AllRegisters)
                {
                    if (thisXmlRegister.address == thisRegister.Address)
                    {
                        // setContentExternal updates the register's fields and then raises the
                        // write event, so each match costs one SPI write.
                        thisRegister.setContentExternal(thisXmlRegister.content);
                    }
                }
            }
        }

        /// <summary>
        /// Each assignment triggers its own write of CTRL, so there are two transfers and the
        /// second carries both bits. The field setter fires even when the field already holds 1.
        /// </summary>
        public void TryClearStickyBits()
        {
            foreach (RegisterField field in mregisters.CTRL.Fields)
            {
                if (field.FieldString == "CLRP" || field.FieldString == "CLRS")
                    field.SelectedNumValue = 1;
            }
        }

        /// <summary>
        /// GPIO setup on the bridge and the expander runs only after a successful connection; any
        /// other result is returned without touching them.
        /// </summary>
        public TryConnect_result TryConnectSPIbridge()
        {
            lock (mspi_lock)
            {
                TryConnect_result result = musb_spi_bridge.TryConnect();
                if (result == TryConnect_result.connection_established)
                {
                    musb_spi_bridge.configGPIO();
                    mgpio_expander.configure_gpios();
                }
                return result;
            }
        }
        /// <summary>
        /// Pulses a reset line low then high on expander bank B: IO2 for the high-side driver, IO3
        /// for the low-side one. Both writes stay inside the lock, so no other transfer lands
        /// between them.
        /// </summary>
        public void TriggerReset()
        {
            lock (mspi_lock)
            {
                switch (mdriver)
                {
                    case DRIVER.HIGHSIDE:
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO2, cMCP23S17.BANK.BANKB, 0);
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO2, cMCP23S17.BANK.BANKB, 1);
                        break;
                    case DRIVER.LOWSIDE:
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO3, cMCP23S17.BANK.BANKB, 0);
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO3, cMCP23S17.BANK.BANKB, 1);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the worker when it is idle; periodicRead true keeps it looping. If the worker is
        /// busy, a call with false requests cancellation and a call with true does nothing.
        /// Cancellation is checked only after a full pass and its sleep, so a stop request takes
        /// effect at the end of the current cycle, which still reports progress.
        /// </summary>
        public void readallRegisters(Boolean periodicRead)
        {
            if (workerReadAllRegisters.IsBusy != true)
            {
                workerReadAllRegisters.RunWorkerAsync(periodicRead);
            }
            else if(periodicRead == false)
            {
                workerReadAllRegisters.CancelAsync();
            }
        }

        // event handlers
        private void readAllRegistersWrapper(object sender, DoWorkEventArgs e)
        {
            // One pass reads every register in AllRegisters order; when do_periodic_read is false
            // the loop body runs exactly once.
            Boolean do_periodic_read = (Boolean) e.Argument;
            do
            {
                foreach (Register thisRegister in AllRegisters)
                {
                    Byte[] rgSpiRead = this.ReadFromRegister(thisRegister.Address);
                    // Bytes 2 and 3 of the four-byte reply form the value, high byte first: a
                    // reply ending 0x12, 0x34 gives 0x1234. Assigning content updates the fields
                    // without raising the write event, because Register detaches its field
                    // handlers while doing so.
                    thisRegister.content = (ushort)((rgSpiRead[2] << 8) | rgSpiRead[3]);
                    // Status flags are cached from STATUSP (RDY, NFLT, OPM) and DIAGFLY (FLYBFSM).
                    // DIAGFLY is expected to have a non-null Fields collection.
                    if (thisRegister.Address == mregisters.STATUSP.Address)
                    {
                        if (thisRegister.Fields != null)
                        {
                            foreach (RegisterField thisField in thisRegister.Fields)
                            {
                                if (thisField.FieldString == "RDY")
                                {
                                    // RDYstate and NFLTstate become true only when their field
                                    // reads exactly 1.
                                    if (thisField.SelectedNumValue == 1)
                                    {
                                        _RDYstate = true;
                                    }
                                    else
                                    {
                                        _RDYstate = false;
                                    }
                                }
                                if (thisField.FieldString == "FLT")
                                {
                                    if (thisField.SelectedNumValue == 1)
                                    {
                                        _NFLTstate = true;
                                    }
                                    else
                                    {
                                        _NFLTstate = false;
                                    }
                                }
                                if (thisField.FieldString == "OPM")
                                    _activeOPM = thisField.SelectedValue;
                            }
                        }
                    }
                    if (thisRegister.Address == mregisters.DIAGFLY.Address)
                    {
                        foreach (RegisterField thisField in thisRegister.Fields)
                        {
                            if (thisField.FieldString == "FLYBFSM")
                                _flybackSTATE = thisField.SelectedValue;
                        }
                    }
                }
                if (do_periodic_read)
                {
                    Thread.Sleep((int)readintervall_ms);
                }

                // Progress reports are the per-cycle signal. When the worker was started from the
                // WPF UI thread, ProgressChanged, and so ReadAllRegistersCompleted, runs on that
                // thread.
                workerReadAllRegisters.ReportProgress(0);
            } while (do_periodic_read & workerReadAllRegisters.CancellationPending == false);

            e.Cancel = true;
        }

        private void readAllRegisters_CycleCompleted(object sender, ProgressChangedEventArgs e)
        {
            ReadAllRegistersCompleted?.Invoke(sender, e);
        }

        /// <summary>
        /// Every register, writable or not, gets its field edits turned into SPI writes.
        /// </summary>
        private void subscribeRegisterUpdates()
        {
            foreach (Register thisRegister in AllRegisters)
            {
                thisRegister.RegisterContentUpdatedByValueChange += WriteToRegisterWrapper;
            }
        }

        /// <summary>
        /// Writes the register's whole 16-bit content, not just the field that changed.
        /// </summary>
        private void WriteToRegisterWrapper(object sender, EventArgs e)
        {
            Register thisRegister = (Register)sender;
            WriteToRegister(thisRegister.content, thisRegister.Address);
        }

        /// <summary>
        /// sender must be a boxed Pins value, or the cast throws. High-side boards take the levels
        /// on bridge pins GP5 to GP7, and low-side boards on expander bank A pins IO2 to IO4. Any
        /// other driver value changes nothing.
        /// </summary>
        public void UpdatePins(object sender, EventArgs e)
        {
            Pins pin_status = (Pins)sender;

            lock (mspi_lock)
            {
                switch (mdriver)
                {
                    case DRIVER.HIGHSIDE:
                        musb_spi_bridge.setGPO(cMCP2210.GPx.GP5, pin_status.SI1_state);
                        musb_spi_bridge.setGPO(cMCP2210.GPx.GP6, pin_status.SI2_state);
                        musb_spi_bridge.setGPO(cMCP2210.GPx.GP7, pin_status.INP_state);
                        break;
                    case DRIVER.LOWSIDE:
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO2, cMCP23S17.BANK.BANKA, (Byte)pin_status.SI1_state);
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO3, cMCP23S17.BANK.BANKA, (Byte)pin_status.SI2_state);
                        mgpio_expander.writeGPIOx(cMCP23S17.IOn.IO4, cMCP23S17.BANK.BANKA, (Byte)pin_status.INP_state);
                        break;
                }
            }
        }

        // private member functions
        private Byte[] ReadFromRegister(Byte offset_address)
        {
            // Sends two identical frames made of the CRC byte, 0xFF, 0 and the address, and
            // returns the reply to the second frame only. With CRC on, CalculateCRC covers the
            // address, 0 and 0xFF, in that order.
            uint bitrate = 1000000;
            uint active_cs_pin = (uint)mactive_chip_select;
            
            lock (mspi_lock)
            {

                // Configure SPI
                musb_spi_bridge.Spi_config(bitrate, (Byte)MCP2210.M_MCP2210_SPI_MODE1, 4);

                Byte[] crc_input = new Byte[2];
                crc_input[0] = offset_address;
                crc_input[1] = 0;

                // Calculate CRC
                Byte calculated_CRC;
                if(mCRC_activated)
                    calculated_CRC = CalculateCRC(crc_input, 0xFF);
                else
                    calculated_CRC = 0xF1;

                // send dummy
                Byte[] regstr = new Byte[] { calculated_CRC, 0xFF, 0, offset_address };
                musb_spi_bridge.Spi_transmit(regstr, active_cs_pin);

                // Same frame again; its reply is the one handed back to the caller.
                regstr = new Byte[] { calculated_CRC, 0xff, 0, offset_address };
                return musb_spi_bridge.Spi_transmit(regstr, active_cs_pin);
            }
        }

        /// <summary>
        /// registerValue is split with BitConverter, so on a little-endian machine byte 0 is the
        /// low byte: 0x1234 goes out as CRC, address, 0x12, 0x34. Only the low 16 bits are sent,
        /// and with CRC on they are covered together with the address.
        /// </summary>
        private Byte[] WriteToRegister(int registerValue, Byte offset_address)
        {
            uint bitrate = 1000000;
            uint active_cs_pin = (uint)mactive_chip_select;

            lock (mspi_lock)
            {

                // Configure SPI
                musb_spi_bridge.Spi_config(bitrate, (Byte)MCP2210.M_MCP2210_SPI_MODE1, 4);

                Byte[] byte_values = BitConverter.GetBytes(registerValue);

                // Calculate CRC
                Byte calculated_CRC;
                if (mCRC_activated)
                    calculated_CRC = CalculateCRC(byte_values, offset_address);
                else
                    calculated_CRC = 0xF1;

                Byte[] rgspiWrite = new Byte[] { calculated_CRC, offset_address, byte_values[1], byte_values[0] };
                return musb_spi_bridge.Spi_transmit(rgspiWrite, active_cs_pin);
            }
        }

        /// <summary>
        /// CRC-8 over three bytes in the order value_bytes[0], value_bytes[1], offset_address, with
        /// polynomial 0x1D, start value 0xFF and the result inverted.
        /// </summary>
        private Byte CalculateCRC(Byte[] value_bytes, Byte offset_address)
        {
            Byte[] inFrame = new Byte[3];
            inFrame[2] = offset_address;
            inFrame[1] = value_bytes[1];
            inFrame[0] = value_bytes[0];

            // Kept in a long and never masked inside the loop. Left shifts only move bits upward,
            // so the bits that build up above bit 7 never reach the low byte, and the bit 7 tested
            // each round is the real CRC bit. Example: 0x80 shifts to 0x100, and XOR 0x1D gives
            // 0x11D, whose low byte 0x1D carries on.
            long crc = 0xFF;

            for (int j = 0; j < 3; j++)
            {
                crc = crc ^ inFrame[j];
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 0x80) != 0)
                    {
                        crc = crc << 1;
                        crc = crc ^ 0x1D;
                    }
                    else
                    {
                        crc = crc << 1;
                    }
                }
            }

            return (Byte)(~crc & 0xFF);
        }

    }


    /// <summary>
    /// XML shape of one saved register. XmlSerializer writes these public fields and needs the
    /// implicit parameterless constructor to read them back.
    /// </summary>
    public class xmlRegister
    {
        public String name;
        public Byte address;
        public UInt16 content;
    }
}
