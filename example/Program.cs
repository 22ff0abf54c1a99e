/*
 * Connects the high-side driver through the bridge and optionally loads register settings from the
 * XML file named as the first argument. It then reads every register once and prints each register
 * and the status flags to the console. Both Models share the bridge, the expander on CS0 and one
 * lock object, each on its own chip select. A failed connection ends the program with exit code 1.
 */
using System;
using System.Threading;
using SmartSenseRegister;
using WPFControl;

namespace example
{
    /// <summary>
    /// The host's part: one bridge, one expander, one lock, a Model per driver and the view model
    /// over the high side. Usage: example [settings.xml]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            cMCP2210 bridge = new cMCP2210();
            cMCP23S17 expander = new cMCP23S17(bridge, CSn.CS0);
            // Both Models get this same object, so the high and low sides share one lock.
            Object spi_lock = new Object();
            Model highside = new Model(bridge, expander, CSn.CS1, spi_lock, Model.DRIVER.HIGHSIDE);
            Model lowside = new Model(bridge, expander, CSn.CS2, spi_lock, Model.DRIVER.LOWSIDE);
            MyViewModel viewmodel = new MyViewModel(highside);

            // Any result other than connection_established returns 1 before any settings are
            // loaded or registers read.
            TryConnect_result result = highside.TryConnectSPIbridge();
            Console.WriteLine("Connect: " + result);
            if (result != TryConnect_result.connection_established)
                return 1;

            if (args.Length > 0)
                highside.deserializeRegisters(args[0]);

            // The read reports through ReadAllRegistersCompleted, so Main blocks on this event
            // until the pass has reported. The handler is attached before the request, so a fast
            // pass still sets the event.
            ManualResetEvent read_done = new ManualResetEvent(false);
            highside.ReadAllRegistersCompleted += (sender, e) => read_done.Set();
            // false asks for a single pass; true would keep reading periodically.
            highside.readallRegisters(false);
            read_done.WaitOne();

            foreach (RegisterViewModel register in viewmodel.Registers)
                Console.WriteLine(register.RegisterHeader + ": " + register.RegisterDetails);
            // If activeOPM or flybackSTATE is still null, ?. yields null and the line prints
            // nothing for it.
            Console.WriteLine("RDY: " + highside.RDYstate + ", NFLT: " + highside.NFLTstate
                + ", OPM: " + highside.activeOPM?.ValueString + ", flyback: " + highside.flybackSTATE?.ValueString);
            return 0;
        }
    }
}
