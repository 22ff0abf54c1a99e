/*
 * Tests the register Models, view models and commands against the MCP2210 class's static state.
 * Each test's SPI frames are recorded in MCP2210.Frames, keyed by chip select, and register values
 * are served from MCP2210.Registers. The constructor rebuilds the host's wiring for every test and
 * connects once. It then clears the recorded frames, so each assertion counts only the frames its
 * own test caused. Sent, ReadOnce and Reg are shared helpers that filter frames, wait for a
 * completed read pass and look up registers by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using mcp2210_dll_m;
using SmartSenseRegister;
using WPFControl;
using Xunit;

// The stand-in's board is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WPFControl.Tests
{
    /// <summary>
    /// Joined as the host joins them: one bridge, the expander on CS0, one lock, the high side on
    /// CS1 and the low side on CS2, on the MCP2210 stand-in.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Chip-select indices used both as the first index into MCP2210.Registers and as the key
        /// of recorded frames; 0 matches CS0 and 1 matches CS1.
        /// </summary>
        const uint EXPANDER = 0, HIGHSIDE = 1;

        cMCP2210 mbridge = new cMCP2210();
        cMCP23S17 mexpander;
        Object mlock = new Object();
        Model mhighside;
        Model mlowside;
        /// <summary>
        /// A fresh temporary file per test, used by the settings tests and deleted in Dispose.
        /// </summary>
        String mpath = Path.GetTempFileName();

        /// <summary>
        /// The static state outlives each test, so attachment and every register value are reset
        /// here before the objects are built and connected.
        /// </summary>
        public JobTests()
        {
            MCP2210.Attached = true;
            Array.Clear(MCP2210.Registers, 0, MCP2210.Registers.Length);
            mexpander = new cMCP23S17(mbridge, CSn.CS0);
            mhighside = new Model(mbridge, mexpander, CSn.CS1, mlock, Model.DRIVER.HIGHSIDE);
            mlowside = new Model(mbridge, mexpander, CSn.CS2, mlock, Model.DRIVER.LOWSIDE);
            Assert.Equal(TryConnect_result.connection_established, mhighside.TryConnectSPIbridge());
            // Clearing after the connect keeps the connect's own bridge and expander frames out of
            // every test's counts.
            MCP2210.Frames.Clear();
        }

        public void Dispose()
        {
            // Restores attachment after a test that detached the bridge.
            MCP2210.Attached = true;
            File.Delete(mpath);
        }

        /// <summary>
        /// Keeps only the frames sent on one chip select, in the order they were sent.
        /// </summary>
        static List<Byte[]> Sent(uint cs)
        {
            return MCP2210.Frames.Where(frame => frame.Key == cs).Select(frame => frame.Value).ToList();
        }

        static void ReadOnce(Model model)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            EventHandler handler = (sender, e) => done.Set();
            model.ReadAllRegistersCompleted += handler;
            // The worker reports before it ends, and a request while it is still busy only
            // cancels it: ask again until a pass reports.
            for (int tries = 0; tries < 10 && !done.WaitOne(0); tries++)
            {
                model.readallRegisters(false);
                done.WaitOne(500);
            }
            // Up to ten tries of about 500 ms each; if no pass reported, the test fails here.
            // Removing the handler stops it from setting this call's event during later passes.
            Assert.True(done.WaitOne(0));
            model.ReadAllRegistersCompleted -= handler;
        }

        static Register Reg(Model model, String name)
        {
            // First throws if no register has that name, failing the test.
            return model.AllRegisters.First(register => register.Name == name);
        }

        [Fact]
        public void Connect_ConfiguresBridgeAndExpander()
        {
            // This is the second connect, since the constructor connected and then cleared the
            // frames. The two expander frames asserted here therefore come from this call alone.
            Assert.Equal(TryConnect_result.connection_established, mhighside.TryConnectSPIbridge());
            Assert.Equal(0x11Fu, MCP2210.GpioDirections);
            Assert.Equal(0u, MCP2210.GpioLevels);
            Assert.Equal(new[] { new Byte[] { 0x40, 0x00, 0xE3 }, new Byte[] { 0x40, 0x01, 0xF3 } }, Sent(EXPANDER));
        }

        [Fact]
        public void Connect_WithoutBridge_ReturnsNoDevice()
        {
            // With no device attached the connect reports no_device_found.
            MCP2210.Attached = false;
            Assert.Equal(TryConnect_result.no_device_found, mhighside.TryConnectSPIbridge());
        }

        [Fact]
        public void ReadAll_FillsRegistersFieldsAndStatusFlags()
        {
            foreach (Register register in mhighside.AllRegisters)
                MCP2210.Registers[HIGHSIDE, register.Address] = (UInt16)(0x0100 + register.Address);
            MCP2210.Registers[HIGHSIDE, 0x23] = (2 << 9) | (1 << 4);    // Normal_Mode, RDY
            MCP2210.Registers[HIGHSIDE, 0x28] = 0x8 << 12;              // PWM_CHARGE_FULL_PWR

            ReadOnce(mhighside);

            // Each request twice, the second reply used.
            Assert.Equal(2 * 31, Sent(HIGHSIDE).Count);
            Assert.Equal(new Byte[] { 0xF1, 0xFF, 0, 0x00 }, Sent(HIGHSIDE)[0]);
            Assert.Equal(new Byte[] { 0xF1, 0xFF, 0, 0x00 }, Sent(HIGHSIDE)[1]);
            foreach (Register register in mhighside.AllRegisters)
                Assert.Equal(MCP2210.Registers[HIGHSIDE, register.Address], register.content);
            Assert.Equal(0x121, Reg(mhighside, "ADC1R").BaseFields[0].SelectedNumValue);
            // The field's selected value is chosen from the register content read, not set
            // directly.
            Assert.Equal("INVEN", Reg(mhighside, "PINPC").Fields.First(f => f.FieldString == "ADCPWMINV1").SelectedValue.ValueString);
            Assert.True(mhighside.RDYstate);
            Assert.Equal("Normal_Mode", mhighside.activeOPM.ValueString);
            Assert.Equal("PWM_CHARGE_FULL_PWR", mhighside.flybackSTATE.ValueString);
        }

        [Fact]
        public void ReadAll_NFLTstateFollowsBit6OfStatusp()
        {
            // 1 << 6 is 0x40, so only bit 6 is set and the flag reads true; after the content
            // returns to 0, it reads false.
            MCP2210.Registers[HIGHSIDE, 0x23] = 1 << 6;
            ReadOnce(mhighside);
            Assert.True(mhighside.NFLTstate);

            MCP2210.Registers[HIGHSIDE, 0x23] = 0;
            ReadOnce(mhighside);
            Assert.False(mhighside.NFLTstate);
        }

        [Fact]
        public void ReadAll_ValueWithoutName_KeepsPreviousSelection()
        {
            MCP2210.Registers[HIGHSIDE, 0x23] = 3 << 9;     // ASCP_Mode
            ReadOnce(mhighside);
            // 5 << 9 is 0xA00. The raw content takes this value, but with no matching name
            // activeOPM keeps ASCP_Mode from the 0x600 read.
            MCP2210.Registers[HIGHSIDE, 0x23] = 5 << 9;     // no named mode
            ReadOnce(mhighside);

            Assert.Equal(5 << 9, Reg(mhighside, "STATUSP").content);
            Assert.Equal("ASCP_Mode", mhighside.activeOPM.ValueString);
        }

        [Fact]
        public void PeriodicRead_RepeatsUntilAOneShotRequestStopsIt()
        {
            int cycles = 0;
            CountdownEvent three = new CountdownEvent(3);
            // Counts every completed pass and signals the countdown on the first three.
            mhighside.ReadAllRegistersCompleted += (sender, e) => { Interlocked.Increment(ref cycles); if (!three.IsSet) three.Signal(); };
            mhighside.readintervall_ms = 20;

            // With a 20 ms interval, a periodic run should report three passes well within the
            // five seconds allowed.
            mhighside.readallRegisters(true);
            Assert.True(three.Wait(5000));
            mhighside.readallRegisters(false);
            // The first sleep lets the run stop; the second checks that no pass reports after
            // that.
            Thread.Sleep(200);
            int stopped = cycles;
            Thread.Sleep(200);

            // The one-shot request only stopped the run: every pass read and reported once.
            Assert.Equal(stopped, cycles);
            // The frame count equals passes times 62, so the stopping request added no read of its
            // own.
            Assert.Equal(stopped * 2 * 31, Sent(HIGHSIDE).Count);
        }

        [Fact]
        public void EditingAField_WritesTheWholeRegister()
        {
            MyViewModel viewmodel = new MyViewModel(mhighside);
            RegisterField ascdel = Reg(mhighside, "PINPC").Fields.First(f => f.FieldString == "ASCDEL");
            FieldViewModel sitoc = viewmodel.Registers[0].Fields.First(f => f.FieldName == "SITOC");

            // Both edits write the whole register. The first sends content 0x0003 from ASCDEL's
            // fourth value. The view-model edit of SITOC then sends 0x0043, which keeps the 0x03
            // and leaves the register at 0x43.
            ascdel.SelectedValue = ascdel.Values[3];
            sitoc.SelectedValue = sitoc.FieldSettings.First(v => v.ValueString == "SOFTOFF");

            Assert.Equal(new[] { new Byte[] { 0xF1, 0x00, 0x00, 0x03 }, new Byte[] { 0xF1, 0x00, 0x00, 0x43 } }, Sent(HIGHSIDE));
            Assert.Equal(0x43, MCP2210.Registers[HIGHSIDE, 0x00]);
        }

        [Fact]
        public void CrcOn_FramesCarryTheCrc8()
        {
            // With CRC on, the two expected frames have different first bytes, so that byte
            // depends on the rest of the frame.
            mhighside.mCRC_activated = true;

            Reg(mhighside, "PINPC").setContentExternal(0x0040);
            ReadOnce(mhighside);

            Assert.Equal(new Byte[] { 0x91, 0x00, 0x00, 0x40 }, Sent(HIGHSIDE)[0]);
            Assert.Contains(Sent(HIGHSIDE), frame => frame.SequenceEqual(new Byte[] { 0x89, 0xFF, 0, 0x23 }));
        }

        [Fact]
        public void SaveSettings_WritesReadWriteRegisters()
        {
            Reg(mhighside, "SCPC").content = 0x1234;
            // Only readwrite registers are saved, in AllRegisters order. SCPC's 0x1234 is found
            // under address 0x40.
            mhighside.serializeRegisters(mpath);

            ObservableCollection<xmlRegister> saved;
            using (StreamReader reader = new StreamReader(mpath))
                saved = (ObservableCollection<xmlRegister>)new XmlSerializer(typeof(ObservableCollection<xmlRegister>)).Deserialize(reader);

            Assert.Equal(mhighside.AllRegisters.Where(r => r.AccessLevel == accessibility.readwrite).Select(r => r.Name), saved.Select(r => r.name));
            Assert.Equal(0x1234, saved.First(r => r.address == 0x40).content);
        }

        [Fact]
        public void LoadSettings_DrivesPinsLowEnablesSpiceAndWritesEachRegister()
        {
            Reg(mhighside, "SCPC").content = 0x1234;
            Reg(mhighside, "PINPC").content = 0x0040;
            mhighside.serializeRegisters(mpath);
            // The pins are driven high first, so the load can be seen driving them back to 0.
            mhighside.UpdatePins(new Pins(true, true, true), EventArgs.Empty);
            MCP2210.Frames.Clear();

            mhighside.deserializeRegisters(mpath);

            Assert.Equal(0u, MCP2210.GpioLevels);
            List<Byte[]> sent = Sent(HIGHSIDE);
            // The load sends exactly one extra frame, a write to 0x20, before one write per saved
            // register beginning with PINPC.
            Assert.Equal(new Byte[] { 0xF1, 0x20, 0x01, 0x00 }, sent[0]);
            Assert.Equal(new Byte[] { 0xF1, 0x00, 0x00, 0x40 }, sent[1]);
            Assert.Equal(1 + mhighside.AllRegisters.Count(r => r.AccessLevel == accessibility.readwrite), sent.Count);
            Assert.Equal(0x1234, MCP2210.Registers[HIGHSIDE, 0x40]);
        }

        [Fact]
        public void LoadSettings_MissingOrMalformedFile_ThrowsAndLeavesDeviceUntouched()
        {
            mhighside.UpdatePins(new Pins(true, true, true), EventArgs.Empty);
            MCP2210.Frames.Clear();

            // A missing file throws an IOException subtype, and a truncated document makes
            // XmlSerializer throw InvalidOperationException. No frame is sent and the pins keep
            // the 0xE0 set above, so the device is untouched when parsing fails.
            Assert.ThrowsAny<IOException>(() => mhighside.deserializeRegisters(mpath + ".missing"));
            File.WriteAllText(mpath, "<ArrayOfXmlRegister><xmlRegister>");
            Assert.Throws<InvalidOperationException>(() => mhighside.deserializeRegisters(mpath));

            Assert.Empty(MCP2210.Frames);
            Assert.Equal(0xE0u, MCP2210.GpioLevels);
        }

        [Fact]
        public void ClearStickyBits_WritesCtrlWithClrpThenClrs()
        {
            mhighside.TryClearStickyBits();
            // CTRL at 0x20 is written twice, with content 0x01 and then 0x03.
            Assert.Equal(new[] { new Byte[] { 0xF1, 0x20, 0, 0x01 }, new Byte[] { 0xF1, 0x20, 0, 0x03 } }, Sent(HIGHSIDE));
        }

        [Fact]
        public void Reset_PulsesThePortBPinOfEachDriver()
        {
            mhighside.TriggerReset();
            mlowside.TriggerReset();
            // Each driver's reset writes the same expander register twice. The low side's writes
            // start from the value the high side left.
            Assert.Equal(new[] { new Byte[] { 0x40, 0x15, 0x00 }, new Byte[] { 0x40, 0x15, 0x04 },
                                 new Byte[] { 0x40, 0x15, 0x04 }, new Byte[] { 0x40, 0x15, 0x0C } }, Sent(EXPANDER));
        }

        [Fact]
        public void UpdatePins_HighSideOnBridgeLowSideOnExpander()
        {
            mhighside.UpdatePins(new Pins(true, false, true), EventArgs.Empty);
            // High-side pins change the bridge's own GPIO levels, while low-side pins go out as a
            // write to the expander.
            Assert.Equal(0xA0u, MCP2210.GpioLevels);

            mlowside.UpdatePins(new Pins(false, true, true), EventArgs.Empty);
            Assert.Equal(new Byte[] { 0x40, 0x14, 0x18 }, Sent(EXPANDER).Last());
        }

        [Fact]
        public void RegisterList_ShowsEachRegisterAndFollowsItsContent()
        {
            MyViewModel viewmodel = new MyViewModel(mhighside);
            RegisterViewModel statusp = viewmodel.Registers.First(r => r.RegisterName == "STATUSP");
            List<String> changed = new List<String>();
            statusp.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // 0x00B0 is shown in the details as four hex digits.
            MCP2210.Registers[HIGHSIDE, 0x23] = 0x00B0;

            ReadOnce(mhighside);

            // One row per register, 31 in all, matching the frame counts above.
            Assert.Equal(31, viewmodel.Registers.Count);
            Assert.Equal("STATUSP - Status register primary", statusp.RegisterHeader);
            Assert.Equal("Address: 0x23, Value: 0x00B0", statusp.RegisterDetails);
            Assert.Contains("RegisterDetails", changed);
            Assert.Equal("Read", statusp.AccessibilityString);
            Assert.Equal("#c8c0c2", statusp.AccessibilityColor);
            Assert.Equal("PUSER", statusp.RegisterSpaceString);
            Assert.Equal("Read/Write", viewmodel.Registers[0].AccessibilityString);
            Assert.Equal("Write", viewmodel.Registers.First(r => r.RegisterName == "CTRL").AccessibilityString);
        }

        [Fact]
        public void FieldView_EnablesWritableFieldsAndColoursChangedValues()
        {
            MyViewModel viewmodel = new MyViewModel(mhighside);
            FieldViewModel rdy = viewmodel.Registers.First(r => r.RegisterName == "STATUSP").Fields.First(f => f.FieldName == "RDY");
            FieldViewModel sitoc = viewmodel.Registers[0].Fields.First(f => f.FieldName == "SITOC");

            Assert.Equal("RDY value ( value driven to RDY pin)", rdy.FieldDescription);
            Assert.Equal(new[] { "SET", "NOTSET" }, rdy.FieldSettings.Select(v => v.ValueString));
            Assert.False(rdy.IsEnabled);
            Assert.True(sitoc.IsEnabled);

            // No value is selected until a read fills the register.
            Assert.Null(rdy.SelectedValue);
            MCP2210.Registers[HIGHSIDE, 0x23] = 1 << 4;
            ReadOnce(mhighside);
            Assert.Equal("SET", rdy.SelectedValue.ValueString);
            // The colour is read twice with no read in between and changes, so the getter itself
            // moves from the changed colour to the unchanged one.
            Assert.Equal("#AB377A", rdy.SelectionChangedColor);
            Assert.Equal("SET", rdy.SelectedValue.ValueString);
            Assert.Equal("#5EA290", rdy.SelectionChangedColor);

            // Each listed value fits its field and has a label of its own.
            foreach (RegisterField field in mhighside.AllRegisters.Where(r => r.Fields != null).SelectMany(r => r.Fields))
            {
                // A field of n bits allows values below 2^n; for example, a 3-bit field allows 0
                // to 7.
                Assert.All(field.Values, v => Assert.True(v.Value < (1 << (int)field.FieldLength), field.FieldString + " " + v.ValueString));
                Assert.Equal(field.Values.Count, field.Values.Select(v => v.ValueString).Distinct().Count());
            }
        }

        [Fact]
        public void RawFieldView_ShowsAndEditsTheNumber()
        {
            MyViewModel viewmodel = new MyViewModel(mhighside);
            BaseFieldViewModel adc1res = viewmodel.Registers.First(r => r.RegisterName == "ADC1R").BaseFields[0];
            List<String> changed = new List<String>();
            adc1res.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // 0x0ABC fits ADC1RES, so the raw number shown is the whole register content.
            MCP2210.Registers[HIGHSIDE, 0x21] = 0x0ABC;

            ReadOnce(mhighside);

            Assert.Equal("ADC1RES", adc1res.FieldName);
            Assert.Equal("ADC1 result", adc1res.FieldDescription);
            Assert.False(adc1res.IsEnabled);
            Assert.Equal(0x0ABC, adc1res.SelectedNumValue);
            Assert.Contains("SelectedNumValue", changed);

            MCP2210.Frames.Clear();
            // Setting the number sends exactly one frame, which writes 0x0123 to address 0x21.
            adc1res.SelectedNumValue = 0x123;
            Assert.Equal(new Byte[] { 0xF1, 0x21, 0x01, 0x23 }, Sent(HIGHSIDE).Single());
        }

        [Fact]
        public void RegisterTree_ListsSpacesInEnumOrderWithTheirRegisters()
        {
            // A single root holds one node per register space, each listing its registers.
            // Together they hold all 31.
            TreeViewItem all = new MyViewModel(mhighside).SelectionTree.tree.Single();

            Assert.Equal("All Registers", all.Title);
            Assert.Equal(new[] { "POTP", "PUSER", "SOTP", "SUSER" }, all.SubItem.Select(s => s.Title));
            Assert.Equal(new[] { "PINPC", "FLYBACKC1", "FLYBACKC2", "FLYBACKC3", "FLYBACKC4", "PVARIANT" }, all.SubItem[0].SubItem.Select(r => r.Title));
            Assert.Equal(31, all.SubItem.Sum(s => s.SubItem.Count));
        }

        [Fact]
        public void RelayCommand_ExecutesAndFollowsItsPredicate()
        {
            object ran = null;
            RelayCommand command = new RelayCommand(p => ran = p, p => (int)p > 0);

            command.Execute(7);
            Assert.Equal(7, ran);
            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute(0));
            // Without a predicate, CanExecute is true even for a null parameter.
            Assert.True(new RelayCommand(p => { }).CanExecute(null));
        }
    }
}
