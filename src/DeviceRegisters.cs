/*
 * Builds an in-memory map of a device's registers and can export it as an XML file. The
 * constructor calls one builder method per register. Each builder makes RegisterField objects (a
 * name, a bit range, an access level, a description and a list of FieldValue code-to-label pairs)
 * and wraps them in a Register with an address and a register space, stored in a public field.
 * After every builder has run, the constructor gathers those fields into AllRegisters.
 * DumpRegistersXML walks that list, copies it into the public xml*Detailed classes at the end of
 * the file and writes them with XmlSerializer. Two FieldValueCreator overloads generate numbered
 * label lists for fields whose codes need no hand-written text.
 */
using System;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace WPFControl
{
    /// <summary>
    /// DeviceRegisters has no access modifier, so it is internal to its assembly. The xml*Detailed
    /// classes below are public, which XmlSerializer requires of the types it writes.
    /// </summary>
    class DeviceRegisters
    {
        /// <summary>
        /// Filled once, at the end of the constructor, from the named fields below. It holds their
        /// values as they were at that moment, so assigning a named field again later does not
        /// change this list. Its order, not the order of the builder calls, is the order
        /// DumpRegistersXML writes. As an ObservableCollection, it raises change notifications if
        /// registers are added or removed afterwards.
        /// </summary>
        public ObservableCollection<Register> AllRegisters;
        /// <summary>
        /// Each public Register field is assigned by exactly one builder method called from the
        /// constructor, and it stays unassigned until that call. The field name matches the Name
        /// string passed to its Register, so FLYBACKC1 holds the register named "FLYBACKC1".
        /// </summary>
        public Register FLYBACKC1;
        public Register FLYBACKC2;
        public Register FLYBACKC3;
        public Register FLYBACKC4;
        public Register PVARIANT;
        public Register SVARIANT;
        public Register ADC1R;
        public Register ADC2R;
        public Register PINPC;     //configuration
        public Register CTRL;      //configuration
        public Register STATUSS;  // status secondary
        public Register DIAGS;    // diagnostics secondary
        public Register DIAGSSTCKY; // diagnostics secondary
        public Register SSCR;     // Secondary supervision control register
        /// <summary>
        /// SSRESP is the read-only result register that pairs with SSCR. Its single DESATCNT field
        /// is built from RegisterFieldBase and has no value labels.
        /// </summary>
        public Register SSRESP;
        public Register SCPC;
        public Register SPSML;
        public Register SPSMER;
        public Register STOFFC;
        public Register ADCSET;
        public Register GMOSMC;
        public Register AMCLPC;
        public Register STATUSP;  // status primary
        public Register DIAGP;
        public Register DIAGPSTCKY;
        public Register DIAGSMIR;
        public Register DIAGSMIRSTCKY;
        public Register DIAGFLY;
        public Register DIAGFLYSTCKY;
        /// <summary>
        /// STATUSSMIR and STATUSSMIRSTCKY use the same field names and bit positions as STATUSS,
        /// but they live at primary-side addresses 0x2A and 0x2B.
        /// </summary>
        public Register STATUSSMIR;

        public Register STATUSSMIRSTCKY;

        /// <summary>
        /// Replaced by a new, empty collection at the start of every DumpRegistersXML call, even
        /// when the user then cancels the dialog, which leaves it empty. After a successful export
        /// it holds the exact objects that were serialized.
        /// </summary>
        public Collection<xmlRegisterDetailed> xmlRegisterDetailedCollection;

        /// <summary>
        /// The builder calls below do not read any other register field, so their order among
        /// themselves does not matter. All of them must finish before AllRegisters is built,
        /// though: the collection initializer reads each field at that moment, and a field whose
        /// builder had not yet run would go into the list unassigned.
        /// </summary>
        public DeviceRegisters()
        {
            CreatePINPC();
            CreateFLYBACKC1();
            CreateFLYBACKC2();
            CreateFLYBACKC3();
            CreateFLYBACKC4();
            CreatePVARIANT();
            CreateCTRL();
            CreateADC1R();
            CreateADC2R();
            createSTATUSP();
            createDIAGP();
            createDIAGPSTCKY();
            CreateDIAGSMIR();
            CreateDIAGSMIRSTCKY();
            createDIAGFLY();
            createDIAGFLYSTCKY();
            CreateSTATUSSMIR();
            CreateSTATUSSMIRSTCKY();
            CreateSTATUSS();
            CreateDIAGS();
            CreateDIAGSSTCKY();
            CreateSSCR();
            CreateSSRESP();
            CreateSCPC();
            createSPSML();
            CreateSPSMER();
            createSTOFFC();
            createADCSET();
            createGMOSMC();
            createAMCLPC();
            createSVARIANT();
            // Holds 31 entries, one for each Register field declared above and each listed once. A
            // new register needs a field, a builder call above and an entry here; otherwise
            // DumpRegistersXML never sees it.
            AllRegisters = new ObservableCollection<Register>
            {
                //--------------------configs----------------------------------------
                PINPC,
                 
                FLYBACKC1,
                FLYBACKC2,
                FLYBACKC3,
                FLYBACKC4,
          
                PVARIANT,            
                SVARIANT,
                
                CTRL,                
  
                ADC1R,            
                ADC2R,

      
                STATUSS,
                DIAGS,
                DIAGSSTCKY,
                SSCR,
                SSRESP,
                SCPC,
                SPSML,
                SPSMER,
                STOFFC,
                ADCSET,
                GMOSMC,
                AMCLPC,
                STATUSP,
                DIAGP,
                DIAGPSTCKY,
                DIAGSMIR,
                DIAGSMIRSTCKY,
                DIAGFLY,
                DIAGFLYSTCKY,
                STATUSSMIR,
                STATUSSMIRSTCKY

            };
        }
        /// <summary>
        /// Runs synchronously on the calling thread. ShowDialog blocks until the user closes the
        /// dialog, so this must be called from a thread that can show a WPF window (an STA thread,
        /// normally the UI thread). Nothing is written when the dialog is cancelled. Exceptions
        /// from creating or writing the file are not caught here and propagate to the caller.
        /// </summary>
        public void DumpRegistersXML()
        {
            // Reset before the dialog opens, so an earlier export's content never leaks into this
            // one.
            xmlRegisterDetailedCollection = new Collection<xmlRegisterDetailed>();
            // Microsoft.Win32.SaveFileDialog is the WPF dialog wrapper. Its ShowDialog returns a
            // nullable bool rather than a WinForms DialogResult.
            SaveFileDialog file = new SaveFileDialog();
            // Set filter for file extension and default file extension
            file.Title = "Save register settings in xml format";
            // A save has to accept a name that does not exist yet, so the file need not exist.
            // CheckPathExists makes the dialog itself reject a folder that does not exist before
            // it returns.
            file.CheckFileExists = false;
            file.CheckPathExists = true;
            file.DefaultExt = "*.xml";
            file.Filter = "Xml files (*.xml)|*.xml";
            file.FilterIndex = 2;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            // Browsing to another folder therefore does not change how relative paths resolve
            // elsewhere in the program.
            file.RestoreDirectory = true;
            // Only a suggested name; after ShowDialog returns true, file.FileName holds the full
            // path the user actually chose.
            file.FileName = "1EDI3050AS_all_registers";
            // Compared with true because the result is a nullable bool; both false (cancelled) and
            // null skip the whole export.
            if (file.ShowDialog() == true)
            {
                // Fill up the xml collection and save it
                XmlSerializer ser = new XmlSerializer(typeof(Collection<xmlRegisterDetailed>));
                // Registers are written in AllRegisters order, not sorted by address. PINPC (0x00)
                // comes first and STATUSSMIRSTCKY (0x2B) last, while SVARIANT (0x47) sits near the
                // top, right after PVARIANT.
                foreach (Register thisRegister in AllRegisters)
                {
                    xmlRegisterDetailed regDetailcurrent = new xmlRegisterDetailed();
                    // Only descriptive data is copied: address, name, description and register
                    // space. The Register's own access level has no matching member in
                    // xmlRegisterDetailed, so it does not appear in the file.
                    regDetailcurrent.address = thisRegister.Address;
                    regDetailcurrent.name = thisRegister.Name;
                    regDetailcurrent.description = thisRegister.Description;
                    regDetailcurrent.registerspace = thisRegister.RegisterSpace;
                    // Created even when the register has no field list, so such a register is
                    // serialized with an empty fields element rather than none.
                    regDetailcurrent.fields = new Collection<xmlRegisterFieldDetailed>();
                    // A register whose Fields is null keeps the empty collection made above and is
                    // still exported.
                    if (thisRegister.Fields != null)
                    {
                        // Fields are copied in the order of the Register's Fields collection,
                        // which is the order each builder listed them in, normally ascending by
                        // bit position.
                        foreach (RegisterField thisField in thisRegister.Fields)
                        {
                            xmlRegisterFieldDetailed fieldDetail = new xmlRegisterFieldDetailed();
                            fieldDetail.Accesslevel = thisField.Accesslevel;
                            fieldDetail.Description = thisField.Description;
                            fieldDetail.FieldLength = thisField.FieldLength;
                            // Start and stop bit are copied as the RegisterField holds them.
                            // Length is copied too, not computed here.
                            fieldDetail.FieldStartBit = thisField.FieldStartBit;
                            fieldDetail.FieldStopBit = thisField.FieldStopBit;
                            fieldDetail.FieldString = thisField.FieldString;
                            fieldDetail.values = new Collection<xmlRegisterFieldValueDetailed>();
                            // Each FieldValue becomes one entry with its numeric code and label,
                            // in list order. Bit flags built with SET first therefore appear as
                            // code 1 before code 0, and codes with no entry, such as CRCMODE code
                            // 1, are simply absent.
                            foreach (FieldValue thisFieldValue in thisField.Values)
                            {

                                xmlRegisterFieldValueDetailed valueDetail = new xmlRegisterFieldValueDetailed();
                                valueDetail.Value = thisFieldValue.Value;
                                valueDetail.ValueString = thisFieldValue.ValueString;
                                fieldDetail.values.Add(valueDetail);
                            }
                            regDetailcurrent.fields.Add(fieldDetail);
                        }
                    }
                    // The register is added only after all its fields are filled in, so the
                    // collection never holds a half-built entry.
                    xmlRegisterDetailedCollection.Add(regDetailcurrent);
                }
                // StreamWriter(string) creates the file or overwrites an existing one and writes
                // UTF-8. The using block closes the stream even if Serialize throws.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(file.FileName))
                {
                    // Writes the whole collection in one pass. Each register becomes an element
                    // whose children are the public fields of xmlRegisterDetailed, with fields and
                    // values nested as element lists.
                    ser.Serialize(writer, xmlRegisterDetailedCollection);
                }

            }
        }
     
        /// <summary>
        /// Builds FLYBACKC1 at address 0x01 in POTP from four fields: FLYSTART in bits 0..1,
        /// FLYMAXTUP in 5..7, FLYLEBLK in 12..13 and the FLYBENA enable in bit 15. Bits 2..4, 8..11
        /// and 14 are not described.
        /// </summary>
        void CreateFLYBACKC1()
        {
            // Four hand-written labels for codes 0..3 fill the 2-bit field at bits 0..1. Each
            // label carries the inductance the code selects.
            RegisterField FLYSTART = new RegisterField("FLYSTART", 0, 1, accessibility.readwrite, "Set according to primary inductance of flyback transformer",
                new ObservableCollection<FieldValue>
                {
                    new FieldValue("Start0: 20µH", 0),
                    new FieldValue("Start1: 10µH", 1),
                    new FieldValue("Start2: 5µH", 2),
                    new FieldValue("Start3: 3µH", 3)
                });
            // Starts empty. FieldValueCreator fills it on the next line with
            // TSOFTSTART0..TSOFTSTART7 for codes 0..7, the eight codes of the 3-bit field at bits
            // 5..7.
            ObservableCollection<FieldValue> tSoftstartValueCollection = new ObservableCollection<FieldValue>()
            {
            };
            this.FieldValueCreator(tSoftstartValueCollection, "TSOFTSTART", 8, 0);
            RegisterField FLYMAXTUP = new RegisterField("FLYMAXTUP", 5, 7, accessibility.readwrite, "Max accepted soft startup time till lifesign or fault",
                tSoftstartValueCollection);

            // Filled with tIsenseBT0..tIsenseBT3, codes 0..3, matching the 2-bit FLYLEBLK field at
            // bits 12..13.
            ObservableCollection<FieldValue> tIsenseBTvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            this.FieldValueCreator(tIsenseBTvalueCollection, "tIsenseBT", 4, 0);
            RegisterField FLYLEBLK = new RegisterField("FLYLEBLK", 12, 13, accessibility.readwrite, "Selection of leading edge blanking", tIsenseBTvalueCollection);

            // Single-bit enable: code 0 is DIS and code 1 is EN, listed in code order.
            RegisterField FLYBENA = new RegisterField("FLYBENA", 15, 15, accessibility.readwrite, "Enable/disable flyback function",
                new ObservableCollection<FieldValue>
                {
                    new FieldValue("DIS", 0),
                    new FieldValue("EN", 1)
                });
            // The Register is built last, after every field exists. Its collection order is the
            // field order DumpRegistersXML writes.
            FLYBACKC1 = new Register(0x01, "FLYBACKC1", "Flyback configuration register 1 - Start-up", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                {
                   FLYSTART,
                   FLYMAXTUP,
                   FLYLEBLK,
                   FLYBENA
                });
        }
        /// <summary>
        /// Builds FLYBACKC2 at 0x02 in POTP: the 8-bit FLYFREQ divider in bits 0..7, FLYIPKL in
        /// bits 10..11 and the FLYB2IPK mode bit 13.
        /// </summary>
        void CreateFLYBACKC2()
        {
            ObservableCollection<FieldValue> tFlyfreqvalueCollection = new ObservableCollection<FieldValue>();
            // Codes 36..255 give 220 labelled entries; codes 0..35 have no label in the list. The
            // counter is ushort, not byte, because a byte could never reach 256 and the loop would
            // not end. Example: code 199 gives 20000 / 200 = 100.00 kHz.
            for (ushort code = 36; code < 256; code++)
            {
                // The double literal forces a floating-point division, because code + 1 is an int.
                // The code acts as a divider: frequency in kHz = 20000 / (code + 1). Example: code
                // 36 gives 20000 / 37 = 540.54 kHz, and code 99 gives 20000 / 100 = 200.00 kHz. A
                // larger code means a lower switching frequency.
                double value = 20000.000 / (code + 1);
                // The "0.00" format uses the current culture, so on a machine with a comma decimal
                // separator the label reads "540,54 kHz".
                string VString = "fsw-out: " + value.ToString("0.00") + " kHz";
                tFlyfreqvalueCollection.Add(new FieldValue(VString, code));
            }

            // FLYFREQ spans bits 0..7, so the label list covers the upper 220 of the 256 possible
            // codes.
            RegisterField FLYFREQ = new RegisterField("FLYFREQ", 0, 7, accessibility.readwrite, "Frequency Selection", tFlyfreqvalueCollection);


            // Four fixed labels for codes 0..3 fill the 2-bit field at bits 10..11.
            RegisterField FLYIPKL = new RegisterField("FLYIPKL", 10, 11, accessibility.readwrite, "LSB/MSB of target peak current (via sense shunt voltage)",
                 new ObservableCollection<FieldValue>
                 {
                    new FieldValue("IPWMpk0: PWM peak current 0", 0),
                    new FieldValue("IPWMpk1: PWM peak current 1", 1),
                    new FieldValue("IPWMpk2: PWM peak current 2", 2),
                    new FieldValue("IPWMpk3: PWM peak current 3", 3),
                 });

            // Single bit 13: code 0 disables the dual IPK mode and code 1 enables it.
            RegisterField FLYB2IPK = new RegisterField("FLYB2IPK", 13, 13, accessibility.readwrite, "Enable flyback with dual IPK-mode (lowP/low ripple, full power for TOUTP-PWM)",
               new ObservableCollection<FieldValue>
               {
                    new FieldValue("DIS: Disable dual IPK mode", 0),
                    new FieldValue("EN: Enable dual IPK mode", 1)
               });

            // Address 0x02 in POTP, with the three fields in ascending bit order.
            FLYBACKC2 = new Register(0x02, "FLYBACKC2", "Flyback configuration register 2 - Normal operation", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                {
                    FLYFREQ,
                    FLYIPKL,
                    FLYB2IPK
                });
        }
        /// <summary>
        /// Builds FLYBACKC3 at 0x03 in POTP from single bits 0, 4, 14 and 15 plus the 4-bit retry
        /// count in bits 8..11.
        /// </summary>
        void CreateFLYBACKC3()
        {
            // Bit 0 enables stopping on a self-check timeout. The matching error flag is
            // FLYBSCHKER, bit 0 of DIAGFLY.
            RegisterField FLYSCHK = new RegisterField("FLYSCHK", 0, 0, accessibility.readwrite, "Stop on self check timeout fail enable (check driving MOS and receive sense,to find target peak current trigger",
                new ObservableCollection<FieldValue>
                {
                    new FieldValue("DIS: Disable self-check on Flyback", 0),
                    new FieldValue("EN: Enable self-check on Flyback", 1)
                });

            // Bit 4 decides whether the FLYBOVER fault counts in error handling. Code 0 leaves it
            // out, code 1 includes it.
            RegisterField FLYBOVEN = new RegisterField("FLYBOVEN", 4, 4, accessibility.readwrite, "Flyback fault FLYBOVER (via VBATS) considered in error handling",
                 new ObservableCollection<FieldValue>
                 {
                    new FieldValue("DIS: FLYBOVER not considered in error handling", 0),
                    new FieldValue("EN: FLYBOVER considered in error handling", 1)
                 });


            ObservableCollection<FieldValue> tFLYRCYCvalueCollection = new ObservableCollection<FieldValue>()
            {
                new FieldValue("FLYRCYC0: no retry", 0),
                new FieldValue("FLYRCYC1: 1 retry cycle", 1),
            };
            // The two hand-written entries cover codes 0 and 1. The helper then appends fourteen
            // generated entries after them, FLYRCYC2 to FLYRCYC15 with codes 2 to 15, which fills
            // the 4-bit field.
            this.FieldValueCreator(tFLYRCYCvalueCollection, "FLYRCYC", 0x0E, 2);
            // FLYRCYC in bits 8..11 gets the combined 16-entry list: two hand-written labels for
            // codes 0 and 1, then the generated ones for 2..15.
            RegisterField FLYRCYC = new RegisterField("FLYRCYC", 8, 11, accessibility.readwrite, "Number of restart cycles until fault", tFLYRCYCvalueCollection);

            // Bit 14 is a test hook; writing code 1 is labelled as forcing a flyback overcurrent
            // error.
            RegisterField OCPINJFLT = new RegisterField("OCPINJFLT", 14, 14, accessibility.readwrite, "Inject flyback OCP error",
                 new ObservableCollection<FieldValue>
                 {
                    new FieldValue("DIS: no action", 0),
                    new FieldValue("EN: force flyback overcurrent error", 1)
                 });
            // Bit 15 reacts to FLYTMONER, bit 3 of DIAGFLY. Code 1 tristates the TOUTP stage when
            // that flag sets, code 0 leaves it driven.
            RegisterField FLYOUTTRI = new RegisterField("FLYOUTTRI", 15, 15, accessibility.readwrite, "When set drive flyback TOUTP PP stage to tristate if FLYTMONER get set",
                 new ObservableCollection<FieldValue>
                 {
                    new FieldValue("DIS: No tristate", 0),
                    new FieldValue("EN: Tristate", 1)
                 });


            // Address 0x03, with five fields in ascending bit order.
            FLYBACKC3 = new Register(0x03, "FLYBACKC3", "Flyback configuration register 3 - Error Handling", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                {
                   FLYSCHK,
                   FLYBOVEN,
                   FLYRCYC,
                   OCPINJFLT,
                   FLYOUTTRI
                });
        }
        /// <summary>
        /// Builds FLYBACKC4 at 0x04 in POTP: the restart dead time in bits 4..5 and the adaptive
        /// pulse count in bits 8..11.
        /// </summary>
        void CreateFLYBACKC4()
        {
            ObservableCollection<FieldValue> tFlydeadvalue = new ObservableCollection<FieldValue>();
            // The step is 1.6 ms and code 0 already counts as one step. Code 0 gives 1.600 ms, 1
            // gives 3.200, 2 gives 4.800 and 3 gives 6.400. The "0.000" format hides
            // floating-point residue such as 4.800000000000001.
            for (ushort code = 0; code < 4; code++)
            {
                double value = 1.6 * (code + 1);
                string VString = "tdeadfly = " + value.ToString("0.000") + " ms";
                tFlydeadvalue.Add(new FieldValue(VString, code));
            }

            // FLYRSTT spans bits 4..5, so the four generated labels cover every code.
            RegisterField FLYRSTT = new RegisterField("FLYRSTT", 4, 5, accessibility.readwrite, "Dead time between restart trials", tFlydeadvalue);

            ObservableCollection<FieldValue> tFLYADACYCvalueCollection = new ObservableCollection<FieldValue>
            {

            };
            // The base word ends in a space, so labels read "Nr. pulses: 0" through "Nr. pulses:
            // 15". The 0x10 entries fill the 4-bit field at bits 8..11.
            this.FieldValueCreator(tFLYADACYCvalueCollection, "Nr. pulses: ", 0x10, 0);
            RegisterField FLYADACYC = new RegisterField("FLYADACYC", 8, 11, accessibility.readwrite, "Number of full power pulses executed for adaptive power requests", tFLYADACYCvalueCollection);


            // Address 0x04 in POTP, with two fields.
            FLYBACKC4 = new Register(0x04, "FLYBACKC4", "Flyback configuration register 4 - Error Timing", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                {
                    FLYRSTT,
                    FLYADACYC
                });
        }
        /// <summary>
        /// Builds PVARIANT at 0x05 in POTP: INNSTPENAB in bit 4, the 3-bit ADCPWMENAB selector in
        /// bits 5..7 and the 5-bit DEADT in bits 8..12.
        /// </summary>
        void CreatePVARIANT()
        {
            RegisterField INNSTPENAB = new RegisterField("INNSTPENAB", 4, 4, accessibility.readwrite, "Enable INN input and STP protection",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("INNDIS: INN pin not used for shoot through protection", 0),
                     new FieldValue("INNEN: INN pin functionality enabled", 1)
                 });

            // Five labels for codes 0..4; codes 5..7 of the 3-bit field have no entry. Code 4
            // tristates the output instead of selecting an input.
            RegisterField ADCPWMENAB = new RegisterField("ADCPWMENAB", 5, 7, accessibility.readwrite, "Enable ADCPWM output",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("ADCPWMAIP1OR2: ADCPWMENAB is output AIP1/AIP2 selection by NCS_ADCSEL pin", 0),
                     new FieldValue("ADCPWMAIP1: ADCPWMENAB is output, showing AIP1", 1),
                     new FieldValue("ADCPWMAIP2: ADCPWMENAB is output, showing AIP2", 2),
                     new FieldValue("ADCPWMAIP1AND2: ADCPWMENAB is output, showing AIP1/AIP2 interleaved", 3),
                     new FieldValue("TRISTATE: ADCPWMENAB not used, output tristated", 4)
                 });
            ObservableCollection<FieldValue> tDeadvalue = new ObservableCollection<FieldValue>();
            for (ushort code = 0; code < 32; code++)
            {
                // The step is 25 ns, and code 0 already counts as one step. Code 0 gives 25.0 ns,
                // code 1 gives 50.0 ns and code 31 gives 800.0 ns, so the list holds the 32 codes
                // of the 5-bit field.
                double value = 25.0 * (code + 1);
                // The "0.0" format makes code 0 read "tdead = 25.0 ns", and it follows the current
                // culture's decimal separator.
                string VString = "tdead = " + value.ToString("0.0") + " ns";
                tDeadvalue.Add(new FieldValue(VString, code));
            }

            // DEADT spans bits 8..12, five bits, which matches the 32 generated entries.
            RegisterField DEADT = new RegisterField("DEADT", 8, 12, accessibility.readwrite, "Dead time configuration", tDeadvalue);

            // Address 0x05 in POTP, with three fields in ascending bit order.
            PVARIANT = new Register(0x05, "PVARIANT", "Variant Configuration Register", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                     {
                         INNSTPENAB,
                         ADCPWMENAB,
                         DEADT
                     });
        }
        /// <summary>
        /// Builds SVARIANT at 0x47, the highest address in the map, in SOTP. Both fields are
        /// active-low disables, so code 0 means active and code 1 means disabled.
        /// </summary>
        void createSVARIANT()
        {
           

            // Bit 8: code 0 keeps ASCS active, code 1 disables it.
            RegisterField ASCSDIS = new RegisterField("ASCSDIS", 8, 8, accessibility.readwrite, "ASCS disable",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("EN: ASCS active", 0),
                     new FieldValue("DIS: ASCS disabled", 1)
                 });

            // Bit 9: code 1 disables AIP1; per the description, ADC1 is then no longer
            // transmitted.
            RegisterField AIP1DIS = new RegisterField("AIP1DIS", 9, 9, accessibility.readwrite, "This bit disables AIP1 and clamps to low. No CT transmission of ADC1 when disabled",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("EN: AIP1 active", 0),
                     new FieldValue("DIS: AIP1 disabled", 1)
                 });


            // Built last in the constructor, but AllRegisters lists it right after PVARIANT.
            SVARIANT = new Register(0x47, "SVARIANT", "Variant Configuration Register", accessibility.readwrite, registerspace.SOTP,
            new ObservableCollection<RegisterField>
                     {
                         ASCSDIS,
                         AIP1DIS
                     });
        }
        /// <summary>
        /// Builds CTRL at 0x20 in PUSER. It is the only register in the map whose Register and
        /// fields all use accessibility.write.
        /// </summary>
        void CreateCTRL()
        {
            // Bit 0: code 1 clears the primary sticky bits, such as those in DIAGPSTCKY and
            // DIAGFLYSTCKY; code 0 keeps them.
            RegisterField CLRP = new RegisterField("CLRP", 0, 0, accessibility.write, "Clear primary sticky bits",
                new ObservableCollection<FieldValue>
                {
                    new FieldValue("KEEP: Keep primary sticky bits", 0),
                    new FieldValue("CLRP: Clear primary sticky bits", 1)
                });

            // Bit 1 does the same for the secondary sticky bits.
            RegisterField CLRS = new RegisterField("CLRS", 1, 1, accessibility.write, "Clear secondary sticky bits",
                new ObservableCollection<FieldValue>
                {
                    new FieldValue("KEEP: Keep secondary sticky bits", 0),
                    new FieldValue("CLRP: Clear secondary sticky bits", 1)
                });
            // Bit 8 requests SPI configuration mode. Whether the mode was entered is read back
            // from SPICES, bit 8 of STATUSP.
            RegisterField SPICE = new RegisterField("SPICE", 8, 8, accessibility.write, "SPI configuration enable",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("DIS: SPI configuration disabled", 0),
                     new FieldValue("EN: SPI configuration enabled", 1)
                 });


            // Address 0x20 in PUSER, with three single-bit fields.
            CTRL = new Register(0x20, "CTRL", "Control", accessibility.write, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                     {
                         CLRP,
                         CLRS,
                         SPICE
                     });
        }
        /// <summary>
        /// Builds PINPC at 0x00 in POTP. It is the first builder the constructor calls and the
        /// first entry in AllRegisters.
        /// </summary>
        void CreatePINPC()
        {

            ObservableCollection<FieldValue> TASCDelay = new ObservableCollection<FieldValue>()
            {
            };
            // Step 400 ns starting at 0: code 0 gives "tASCDELAY: 0 ns", code 1 gives 400 ns and
            // code 31 gives 12400 ns, for 32 entries. Casting the uint code to ushort keeps its
            // value because it never exceeds 31.
            for (uint code = 0; code < 32; code++)
            {
                TASCDelay.Add(new FieldValue("tASCDELAY: " + (code * 400).ToString() + " ns", (ushort)code));
            }

            // ASCDEL
            RegisterField ASCDEL = new RegisterField("ASCDEL", 0, 5, accessibility.readwrite, "ASC delay tascdelay=400ns*ASCDEL",
                 TASCDelay);
            // SITOC
            RegisterField SITOC = new RegisterField("SITOC", 6, 6, accessibility.readwrite, "Safety inputs turn-off configuration",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("HARDOFF", 0),
                     new FieldValue("SOFTOFF", 1)
                 });

            // ADCPWMINV1
            RegisterField ADCPWMINV1 = new RegisterField("ADCPWMINV1", 8, 8, accessibility.readwrite, "invert PWM output for AIP1",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("INVDIS", 0),
                     new FieldValue("INVEN", 1)
                 });

            // ADCPWMINV2            
            RegisterField ADCPWMINV2 = new RegisterField("ADCPWMINV2", 9, 9, accessibility.readwrite, "invert PWM output for AIP2",
                 new ObservableCollection<FieldValue>(){
                     new FieldValue("INVDIS", 0),
                     new FieldValue("INVEN", 1)
                 });


            // ADCPWMPER
            ObservableCollection<FieldValue> tADCPWMPERvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            // Labels tPeriod_ADC0..tPeriod_ADC3 for the 2-bit ADCPWMPER field at bits 10..11.
            this.FieldValueCreator(tADCPWMPERvalueCollection, "tPeriod_ADC", 4, 0);
            RegisterField ADCPWMPER = new RegisterField("ADCPWMPER", 10, 11, accessibility.readwrite, "ADC PWM period selection",
                 tADCPWMPERvalueCollection);

            // CRCMODE
            RegisterField CRCMODE = new RegisterField("CRCMODE", 12, 13, accessibility.readwrite, "Select SPI CRC mode",
                 new ObservableCollection<FieldValue>
                 {
                     new FieldValue("CRC24", 0),   // CRC24 is default mode
                     new FieldValue("NO_CRC", 2),
                     new FieldValue("IGN_CRC", 3),
                 });

            // Fields: ASCDEL 0..5, SITOC 6, ADCPWMINV1 8, ADCPWMINV2 9, ADCPWMPER 10..11 and
            // CRCMODE 12..13. CRCMODE lists only codes 0, 2 and 3, so code 1 has no label.
            PINPC = new Register(0x00, "PINPC", "Input configuration register", accessibility.readwrite, registerspace.POTP,
            new ObservableCollection<RegisterField>
                {
                    ASCDEL,
                    SITOC,
                    ADCPWMINV1,
                    ADCPWMINV2,
                    ADCPWMPER,
                    CRCMODE

                });
        }
        /// <summary>
        /// Builds ADC1R at 0x21 in PUSER. It is read-only and holds one 12-bit result in bits
        /// 0..11, so values run 0..4095.
        /// </summary>
        void CreateADC1R()
        {
            // RegisterFieldBase takes no value list; the result is a plain number without labels.
            RegisterFieldBase ADC1RES = new RegisterFieldBase("ADC1RES", 0, 11, accessibility.read, "ADC1 result");
            // Passing an ObservableCollection<RegisterFieldBase> selects the Register constructor
            // overload that takes base fields, not the RegisterField overload the other builders
            // use.
            ADC1R = new Register(0x21, "ADC1R", "ADC1 result register", accessibility.read, registerspace.PUSER,
                  new ObservableCollection<RegisterFieldBase>
                  {
                     ADC1RES
                  });
        }
        /// <summary>
        /// Builds ADC2R at 0x22 in PUSER, the same way as ADC1R but for ADC2.
        /// </summary>
        void CreateADC2R()
        {
            RegisterFieldBase ADC2RES = new RegisterFieldBase("ADC2RES", 0, 11, accessibility.read, "ADC2 result");
            ADC2R = new Register(0x22, "ADC2R", "ADC2 result register", accessibility.read, registerspace.PUSER,
                  new ObservableCollection<RegisterFieldBase>
                  {
                     ADC2RES
                  });
        }
        /// <summary>
        /// Builds STATUSP at 0x23 in PUSER: single-bit flags in bits 0..8 and the 3-bit operating
        /// mode OPM in bits 9..11.
        /// </summary>
        void createSTATUSP()
        {
            // SET (code 1) is listed before NOTSET (code 0), so a value's position in the list is
            // not its code: position 0 holds code 1. The same order recurs in every SET/NOTSET
            // list below.
            RegisterField LMA = new RegisterField("LMA", 0, 0, accessibility.read, "Last Message Aborted",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField LMAA = new RegisterField("LMAA", 1, 1, accessibility.read, "Last Message Aborted At least once",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Bit 2 summarises the primary sticky register DIAGPSTCKY as a single OR.
            RegisterField ORDIAGPS = new RegisterField("ORDIAGPS", 2, 2, accessibility.read, "OR of DIAGPSTCKY bits",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField ORDIAGSS = new RegisterField("ORDIAGSS", 3, 3, accessibility.read, "OR of DIAGSSTCKYM bits",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField RDY = new RegisterField("RDY", 4, 4, accessibility.read, "RDY value ( value driven to RDY pin)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField SRDY = new RegisterField("SRDY", 5, 5, accessibility.read, "Secondary Chip Ready",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // The field reads 1 for a fault. Per the description, the NFLT pin carries the
            // inverted level.
            RegisterField FLT = new RegisterField("FLT", 6, 6, accessibility.read, "Fault value (inverted value driven to NFLT pin)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField CRCERRS = new RegisterField("CRCERRS", 7, 7, accessibility.read, "Sticky CRC error flag",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Bit 8 reports whether the SPICE request written to CTRL took effect. Per the
            // description, POTP and SOTP accesses depend on it.
            RegisterField SPICES = new RegisterField("SPICES", 8, 8, accessibility.read, "SPI configuration enable status (allows POTP/STOP accesses when mode successfully entered)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Codes 0..4 name five modes; codes 5..7 of the 3-bit field have no label.
            var OPMStateValueCollection = new ObservableCollection<FieldValue>()
                 {
                    new FieldValue ("Init_Mode", 0),
                    new FieldValue ("Ready_Mode", 1),
                    new FieldValue ("Normal_Mode", 2),
                    new FieldValue ("ASCP_Mode", 3),
                    new FieldValue ("Error_Mode", 4)
                 };
            RegisterField OPM = new RegisterField("OPM", 9, 11, accessibility.read, "Operating Mode", OPMStateValueCollection);
            // Address 0x23 in PUSER, with ten fields in ascending bit order.
            STATUSP = new Register(0x23, "STATUSP", "Status register primary", accessibility.read, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                {
                    LMA,
                    LMAA,
                    ORDIAGPS,
                    ORDIAGSS,
                    RDY,
                    SRDY,
                    FLT,
                    CRCERRS,
                    SPICES,
                    OPM

                });
        }
        /// <summary>
        /// Builds DIAGP at 0x24 in PUSER: life-sign and keep-state flags in bits 2..4 and live pin
        /// levels in bits 11..15. Bits 0, 1 and 5..10 are not described.
        /// </summary>
        void createDIAGP()
        {
            // PLS and PLSL at bits 2 and 3 have sticky counterparts PLSS and PLSLS at the same bit
            // numbers in DIAGPSTCKY.
            RegisterField PLS = new RegisterField("PLS", 2, 2, accessibility.read, "Life sign aquired and not lost",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField PLSL = new RegisterField("PLSL", 3, 3, accessibility.read, "Life sign lost",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField KPSERR = new RegisterField("KPSERR", 4, 4, accessibility.read, "keep state error",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });
            // Bits 11..15 report the level currently seen on NRST, SI2, SI1, INN and INP, in that
            // order, with SET as code 1.
            RegisterField VALNRST = new RegisterField("VALNRST", 11, 11, accessibility.read, "Level currently seen on NRST pin",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });
            RegisterField VALSI2 = new RegisterField("VALSI2", 12, 12, accessibility.read, "Level currently seen on SI2 pin",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });
            RegisterField VALSI1 = new RegisterField("VALSI1", 13, 13, accessibility.read, "Level currently seen on SI1 pin",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });
            RegisterField VALINN = new RegisterField("VALINN", 14, 14, accessibility.read, "Level currently seen on INN pin",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });
            RegisterField VALINP = new RegisterField("VALINP", 15, 15, accessibility.read, "Level currently seen on INP pin",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });

           
            // Address 0x24, with eight fields.
            DIAGP = new Register(0x24, "DIAGP", "Error diagnosis primary", accessibility.read, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                {
                    PLS,
                    PLSL,
                    KPSERR,
                    VALNRST,
                    VALSI2,
                    VALSI1,
                    VALINN,
                    VALINP

                });
        }

        /// <summary>
        /// Builds DIAGPSTCKY at 0x25 in PUSER, with sticky flags in bits 0..4. Bits 2..4 mirror
        /// DIAGP's PLS, PLSL and KPSERR, and bits 0..1 add the power-on and internal reset events.
        /// </summary>
        void createDIAGPSTCKY()
        {
            RegisterField PPORSTS = new RegisterField("PPORSTS", 0, 0, accessibility.read, "Primary power on reset sticky - set on event occurence",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField PIRSTS = new RegisterField("PIRSTS", 1, 1, accessibility.read, "Primary internal reset sticky - set on event occurence",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField PLSS = new RegisterField("PLSS", 2, 2, accessibility.read, "Life sign sticky - set on event occurence",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField PLSLS = new RegisterField("PLSLS", 3, 3, accessibility.read, "Life sign lost sticky - set on event occurence",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField KPSERRS = new RegisterField("KPSERRS", 4, 4, accessibility.read, "Keep state error sticky - set on event occurence",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // STATUSP bit 2 (ORDIAGPS) is described as the OR of the bits defined here.
            DIAGPSTCKY = new Register(0x25, "DIAGPSTCKY", "Error diagnosis primary sticky", accessibility.read, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                {
                    PPORSTS,
                    PIRSTS,
                    PLSS,
                    PLSLS,
                    KPSERRS
                });
        }
        /// <summary>
        /// Builds STATUSS at 0x60 in SUSER from seven read-only bits 0..6. The four pin-level bits
        /// use HIGH/LOW labels and the rest use SET/NOTSET, with code 1 listed first in both cases.
        /// </summary>
        void CreateSTATUSS()
        {
            RegisterField VALOCPP1 = new RegisterField("VALOCPP1", 0, 0, accessibility.read, "Digital level currently seen on OCPP1 pin",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN1 = new RegisterField("VALOCPN1", 1, 1, accessibility.read, "Digital level currently seen on OCPN1 pin",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPP2 = new RegisterField("VALOCPP2", 2, 2, accessibility.read, "Digital level currently seen on OCPP2 pin",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN2 = new RegisterField("VALOCPN2", 3, 3, accessibility.read, "Digital level currently seen on OCPN2 pin",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCP1 = new RegisterField("VALOCP1", 4, 4, accessibility.read, "OCP1 value",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField VALOCP2 = new RegisterField("VALOCP2", 5, 5, accessibility.read, "OCP2 value",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GATEISVCC = new RegisterField("GATEISVCC", 6, 6, accessibility.read, "Gate is VCC",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });

            // Address 0x60 in SUSER.
            STATUSS = new Register(0x60, "STATUSS", "Status register secondary", accessibility.read, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    VALOCPP1,
                    VALOCPN1,
                    VALOCPP2,
                    VALOCPN2,
                    VALOCP1,
                    VALOCP2,
                    GATEISVCC

                });
        }
        /// <summary>
        /// Builds STATUSSMIR at 0x2A in PUSER with the same seven-bit layout as STATUSS; each field
        /// name adds the MIR suffix.
        /// </summary>
        void CreateSTATUSSMIR()
        {
            RegisterField VALOCPP1MIR = new RegisterField("VALOCPP1MIR", 0, 0, accessibility.read, "Digital level currently seen on OCPP1 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN1MIR = new RegisterField("VALOCPN1MIR", 1, 1, accessibility.read, "Digital level currently seen on OCPN1 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPP2MIR = new RegisterField("VALOCPP2MIR", 2, 2, accessibility.read, "Digital level currently seen on OCPP2 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN2MIR = new RegisterField("VALOCPN2MIR", 3, 3, accessibility.read, "Digital level currently seen on OCPN2 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCP1MIR = new RegisterField("VALOCP1MIR", 4, 4, accessibility.read, "OCP1 value mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField VALOCP2MIR = new RegisterField("VALOCP2MIR", 5, 5, accessibility.read, "OCP2 value mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GATEISVCCMIR = new RegisterField("GATEISVCCMIR", 6, 6, accessibility.read, "Gate is VCC mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });

            // Address 0x2A in PUSER.
            STATUSSMIR = new Register(0x2A, "STATUSSMIR", "Status register secondary mirrored", accessibility.read, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                {
                    VALOCPP1MIR,
                    VALOCPN1MIR,
                    VALOCPP2MIR,
                    VALOCPN2MIR,
                    VALOCP1MIR,
                    VALOCP2MIR,
                    GATEISVCCMIR

                });
        }
        /// <summary>
        /// Builds STATUSSMIRSTCKY at 0x2B. Its fields are new objects but reuse STATUSSMIR's names
        /// and bits, so a field name is unique only within one register, not across AllRegisters.
        /// </summary>
        void CreateSTATUSSMIRSTCKY()
        {
            RegisterField VALOCPP1MIR = new RegisterField("VALOCPP1MIR", 0, 0, accessibility.read, "Digital level currently seen on OCPP1 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN1MIR = new RegisterField("VALOCPN1MIR", 1, 1, accessibility.read, "Digital level currently seen on OCPN1 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPP2MIR = new RegisterField("VALOCPP2MIR", 2, 2, accessibility.read, "Digital level currently seen on OCPP2 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCPN2MIR = new RegisterField("VALOCPN2MIR", 3, 3, accessibility.read, "Digital level currently seen on OCPN2 pin mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("HIGH", 1),
                   new FieldValue("LOW", 0)
                });
            RegisterField VALOCP1MIR = new RegisterField("VALOCP1MIR", 4, 4, accessibility.read, "OCP1 value mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField VALOCP2MIR = new RegisterField("VALOCP2MIR", 5, 5, accessibility.read, "OCP2 value mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GATEISVCCMIR = new RegisterField("GATEISVCCMIR", 6, 6, accessibility.read, "Gate is VCC mirrored",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });

            // Address 0x2B in PUSER, with the same seven fields as STATUSSMIR.
            STATUSSMIRSTCKY = new Register(0x2B, "STATUSSMIRSTCKY", "Status register secondary mirrored sticky", accessibility.read, registerspace.PUSER,
            new ObservableCollection<RegisterField>
                {
                    VALOCPP1MIR,
                    VALOCPN1MIR,
                    VALOCPP2MIR,
                    VALOCPN2MIR,
                    VALOCP1MIR,
                    VALOCP2MIR,
                    GATEISVCCMIR

                });
        }

        /// <summary>
        /// Builds DIAGS at 0x61 in SUSER, with error flags in bits 2..10. Bits 0..1 are not
        /// described; their sticky reset counterparts live in DIAGSSTCKY.
        /// </summary>
        void CreateDIAGS()
        {
            // Bits 2..5 cover the under- and over-voltage errors of VCC2 and VEE2. Their
            // thresholds are set in SPSML and their reactions in SPSMER.
            RegisterField UVLO2ER = new RegisterField("UVLO2ER", 2, 2, accessibility.read, "UVLO2 error (VCC2)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO2ER = new RegisterField("OVLO2ER", 3, 3, accessibility.read, "OVLO2 error (VCC2)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField UVLO3ER = new RegisterField("UVLO3ER", 4, 4, accessibility.read, "UVLO3 error (VEE2)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO3ER = new RegisterField("OVLO3ER", 5, 5, accessibility.read, "OVLO3 error (VEE2)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GMONER = new RegisterField("GMONER", 6, 6, accessibility.read, "Gate monitoring error",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OSMER = new RegisterField("OSMER", 7, 7, accessibility.read, "Output stage monitoring error",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Bits 8 and 9 report DESAT and OCP errors. Their thresholds and reactions are set in
            // SCPC.
            RegisterField DESATER = new RegisterField("DESATER", 8, 8, accessibility.read, "Desat error",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPER = new RegisterField("OCPER", 9, 9, accessibility.read, "OCP error",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPPOD = new RegisterField("OCPPOD", 10, 10, accessibility.read, "OCP pin open detection",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });


            // Address 0x61 in SUSER. The trailing comma inside the initializer is allowed in C#.
            DIAGS = new Register(0x61, "DIAGS", "Error diagnosis secondary", accessibility.read, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    UVLO2ER,
                    OVLO2ER,
                    UVLO3ER,
                    OVLO3ER,
                    GMONER,
                    OSMER,
                    DESATER,
                    OCPER,
                    OCPPOD,

                });
        }
        /// <summary>
        /// Builds DIAGSMIR at 0x26 with DIAGS's nine error bits 2..10 under names ending in M. It
        /// is placed in SUSER.
        /// </summary>
        void CreateDIAGSMIR()
        {
            RegisterField UVLO2ERM = new RegisterField("UVLO2ERM", 2, 2, accessibility.read, "UVLO2 error (VCC2) (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO2ERM = new RegisterField("OVLO2ERM", 3, 3, accessibility.read, "OVLO2 error (VCC2) (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField UVLO3ERM = new RegisterField("UVLO3ERM", 4, 4, accessibility.read, "UVLO3 error (VEE2) (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO3ERM = new RegisterField("OVLO3ERM", 5, 5, accessibility.read, "OVLO3 error (VEE2) (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GMONERM = new RegisterField("GMONERM", 6, 6, accessibility.read, "Gate monitoring error (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OSMERM = new RegisterField("OSMERM", 7, 7, accessibility.read, "Output stage monitoring error (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField DESATERM = new RegisterField("DESATERM", 8, 8, accessibility.read, "Desat error (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPERM = new RegisterField("OCPERM", 9, 9, accessibility.read, "OCP error (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPPODM = new RegisterField("OCPPODM", 10, 10, accessibility.read, "OCP pin open detection (mirrored)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });


            // Address 0x26 in SUSER.
            DIAGSMIR = new Register(0x26, "DIAGSMIR", "Error diagnosis secondary mirrored", accessibility.read, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    UVLO2ERM,
                    OVLO2ERM,
                    UVLO3ERM,
                    OVLO3ERM,
                    GMONERM,
                    OSMERM,
                    DESATERM,
                    OCPERM,
                    OCPPODM,

                });
        }
        /// <summary>
        /// Builds DIAGSMIRSTCKY at 0x27 in SUSER. It covers bits 0..10: the reset events SPORSTMS
        /// and SIRSTMS in bits 0..1, then sticky versions of DIAGSMIR's bits 2..10 with an MS
        /// suffix.
        /// </summary>
        void CreateDIAGSMIRSTCKY()
        {
            RegisterField SPORSTMS = new RegisterField("SPORSTMS", 0, 0, accessibility.read, "Secondary power on reset sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField SIRSTMS = new RegisterField("SIRSTMS", 1, 1, accessibility.read, "Secondary internal reset sticky",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });

            RegisterField UVLO2ERMS = new RegisterField("UVLO2ERMS", 2, 2, accessibility.read, "UVLO2 error (VCC2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO2ERMS = new RegisterField("OVLO2ERMS", 3, 3, accessibility.read, "OVLO2 error (VCC2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField UVLO3ERMS = new RegisterField("UVLO3ERMS", 4, 4, accessibility.read, "UVLO3 error (VEE2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO3ERMS = new RegisterField("OVLO3ERMS", 5, 5, accessibility.read, "OVLO3 error (VEE2)sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GMONERMS = new RegisterField("GMONERMS", 6, 6, accessibility.read, "Gate monitoring error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OSMERMS = new RegisterField("OSMERMS", 7, 7, accessibility.read, "Output stage monitoring error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField DESATERMS = new RegisterField("DESATERMS", 8, 8, accessibility.read, "Desat errorsticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPERMS = new RegisterField("OCPERMS", 9, 9, accessibility.read, "OCP errorsticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPPODMS = new RegisterField("OCPPODMS", 10, 10, accessibility.read, "OCP pin open detection sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Address 0x27, with eleven fields in ascending bit order.
            DIAGSMIRSTCKY = new Register(0x27, "DIAGSMIRSTCKY", "Error diagnosis secondary mirrored sticky version", accessibility.read, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    SPORSTMS,
                    SIRSTMS,
                    UVLO2ERMS,
                    OVLO2ERMS,
                    UVLO3ERMS,
                    OVLO3ERMS,
                    GMONERMS,
                    OSMERMS,
                    DESATERMS,
                    OCPERMS,
                    OCPPODMS
                });
        }
        /// <summary>
        /// Builds DIAGSSTCKY at 0x62 in SUSER. Bits 0..1 hold the secondary reset events and bits
        /// 2..10 hold sticky copies of DIAGS's errors, with an S suffix.
        /// </summary>
        void CreateDIAGSSTCKY()
        {
            RegisterField SPORSTS = new RegisterField("SPORSTS", 0, 0, accessibility.read, "Secondary power on reset sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField SIRSTS = new RegisterField("SIRSTS", 1, 1, accessibility.read, "Secondary internal reset sticky",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
               });

            RegisterField UVLO2ERS = new RegisterField("UVLO2ERS", 2, 2, accessibility.read, "UVLO2 error (VCC2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO2ERS = new RegisterField("OVLO2ERS", 3, 3, accessibility.read, "OVLO2 error (VCC2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField UVLO3ERS = new RegisterField("UVLO3ERS", 4, 4, accessibility.read, "UVLO3 error (VEE2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OVLO3ERS = new RegisterField("OVLO3ERS", 5, 5, accessibility.read, "OVLO3 error (VEE2) sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField GMONERS = new RegisterField("GMONERS", 6, 6, accessibility.read, "Gate monitoring error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OSMERS = new RegisterField("OSMERS", 7, 7, accessibility.read, "Output stage monitoring error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField DESATERS = new RegisterField("DESATERS", 8, 8, accessibility.read, "Desat error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPERS = new RegisterField("OCPERS", 9, 9, accessibility.read, "OCP error sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField OCPPODS = new RegisterField("OCPPODS", 10, 10, accessibility.read, "OCP pin open detection sticky",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Address 0x62 in SUSER. Writing CTRL bit 1 is labelled as clearing these secondary
            // sticky bits.
            DIAGSSTCKY = new Register(0x62, "DIAGSSTCKY", "Sticky bits secondary", accessibility.read, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    SPORSTS,
                    SIRSTS,
                    UVLO2ERS,
                    OVLO2ERS,
                    UVLO3ERS,
                    OVLO3ERS,
                    GMONERS,
                    OSMERS,
                    DESATERS,
                    OCPERS,
                    OCPPODS
                });
        }
        /// <summary>
        /// Builds SSCR at 0x63 in SUSER from six read-write bits 0..5. Bits 0..4 select what to
        /// supervise and trigger, and bit 5 enables supervision mode.
        /// </summary>
        void CreateSSCR()
        {
            // Bits 0 and 1 select OCP1 and OCP2 supervision, with code 0 disabled and code 1
            // enabled.
            RegisterField OCP1SVTRIG = new RegisterField("OCP1SVTRIG", 0, 0, accessibility.readwrite, "Select OCP supervision and trigger OCP1",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("DIS : OCP1 supervision disabled", 0),
                   new FieldValue("EN : OCP1 supervision enabled", 1)
                });
            RegisterField OCP2SVTRIG = new RegisterField("OCP2SVTRIG", 1, 1, accessibility.readwrite, "Select OCP supervision and trigger OCP2",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("DIS : OCP2 supervision disabled", 0),
                   new FieldValue("EN : OCP2 supervision enabled", 1)
                });
            RegisterField OCP1SVOPDIS = new RegisterField("OCP1SVOPDIS", 2, 2, accessibility.readwrite, "OCP1 Open Detect Distable at OCP1 supervision",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("DIS : OCP1 open error disabled during supervision", 0),
                   new FieldValue("EN : OCP1 open error is enabled during supervision", 1)
                });
            RegisterField OCP2SVOPDIS = new RegisterField("OCP2SVOPDIS", 3, 3, accessibility.readwrite, "OCP2 Open Detect Distable at OCP1 supervision",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("DIS : OCP2 open error disabled during supervision", 0),
                   new FieldValue("EN : OCP2 open error is enabled during supervision", 1)
                });
            // Bit 4 triggers DESAT supervision. The measured trigger time is read back from
            // DESATCNT in SSRESP.
            RegisterField DESATSVTRIG = new RegisterField("DESATSVTRIG", 4, 4, accessibility.readwrite, "Select Desat supervision and trigger Desat",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("OFF : DESAT supervision disabled", 0),
                   new FieldValue("ON : DESAT supervision enabled", 1)
                });
            RegisterField SVENABLE = new RegisterField("SVENABLE", 5, 5, accessibility.readwrite, "Enable supervision mode",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("DIS : supervision mode disabled", 0),
                   new FieldValue("EN : supervision mode enabled", 1)
                });

            // Address 0x63 in SUSER.
            SSCR = new Register(0x63, "SSCR", "Secondary Supervision Control Register", accessibility.readwrite, registerspace.SUSER,
            new ObservableCollection<RegisterField>
                {
                    OCP1SVTRIG,
                    OCP2SVTRIG,
                    OCP1SVOPDIS,
                    OCP2SVOPDIS,
                    DESATSVTRIG,
                    SVENABLE,
                });
        }
        /// <summary>
        /// Builds SSRESP at 0x64 in SUSER, with a single read-only count field.
        /// </summary>
        void CreateSSRESP()
        {
            // Bits 0..12 give 13 bits, so counts run 0..8191. By the description's formula, a
            // count of 40 means 40 × 25 ns = 1000 ns, and the maximum 8191 means 204775 ns.
            RegisterFieldBase DESATCNT = new RegisterFieldBase("DESATCNT", 0, 12, accessibility.read, "Read DESAT trigger time - measured time: DESATCNT*25ns");

            // Like ADC1R, passing a RegisterFieldBase collection selects the Register overload for
            // base fields.
            SSRESP = new Register(0x64, "SSRESP", "Secondary Supervision Response", accessibility.read, registerspace.SUSER,
           new ObservableCollection<RegisterFieldBase>
               {
                   DESATCNT
               });
        }
        /// <summary>
        /// Builds SCPC at 0x40 in SOTP. Its nine fields cover all 16 bits with no gap: 0..2, 3,
        /// 4..5, 6..7, 8..9, 10, 11..13, 14 and 15.
        /// </summary>
        void CreateSCPC()
        {
            ObservableCollection<FieldValue> DESATVLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // VDESAT0..VDESAT7, eight codes filling the 3-bit DESATVL field at bits 0..2.
            this.FieldValueCreator(DESATVLvaluecollection, "VDESAT", 0x8, 0);

            RegisterField DESATVL = new RegisterField("DESATVL", 0, 2, accessibility.readwrite, "DESAT threshold voltage level",
               DESATVLvaluecollection);

            // Bit 3: code 0 makes the reaction to a DESAT error a hard turn-off, code 1 a soft
            // turn-off.
            RegisterField DESATERR = new RegisterField("DESATERR", 3, 3, accessibility.readwrite, "DESAT error reaction",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: DESAT reaction hard turn-off", 0),
                   new FieldValue("SOFTOFF: TON/TOFF reaction soft turn off", 1)
               });

            ObservableCollection<FieldValue> DESATCSvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // IDESATCS0..IDESATCS3 fill the 2-bit field at bits 4..5.
            this.FieldValueCreator(DESATCSvaluecollection, "IDESATCS", 0x4, 0);

            RegisterField DESATCS = new RegisterField("DESATCS", 4, 5, accessibility.readwrite, "DESAT current source setting",
               DESATCSvaluecollection);

            ObservableCollection<FieldValue> OCPVLvalue1collection = new ObservableCollection<FieldValue>()
            {
            };
            // OCPVL1 and OCPVL2 get separate but identical VOCPD0..VOCPD3 lists, so editing one
            // field's labels leaves the other unchanged.
            this.FieldValueCreator(OCPVLvalue1collection, "VOCPD", 4, 0);

            RegisterField OCPVL1 = new RegisterField("OCPVL1", 6, 7, accessibility.readwrite, "OCP1 threshold voltag elevel",
               OCPVLvalue1collection);

            ObservableCollection<FieldValue> OCPVLvalue2collection = new ObservableCollection<FieldValue>()
            {
            };
            this.FieldValueCreator(OCPVLvalue2collection, "VOCPD", 4, 0);

            RegisterField OCPVL2 = new RegisterField("OCPVL2", 8, 9, accessibility.readwrite, "OCP2 threshold voltage level",
                OCPVLvalue2collection);

            RegisterField OCPERR = new RegisterField("OCPERR", 10, 10, accessibility.readwrite, "OCP error reaction",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: OCP reaction hard turn-off", 0),
                   new FieldValue("SOFTOFF: TON/TOFF reaction soft turn-off", 1)
               });

            ObservableCollection<FieldValue> OCPBTvaluecollection = new ObservableCollection<FieldValue>()
            {

            };
            // tDESATOCPBT0..tDESATOCPBT7, eight codes for the 3-bit DESATOCPBT field at bits
            // 11..13, which is shared by DESAT and OCP.
            this.FieldValueCreator(OCPBTvaluecollection, "tDESATOCPBT", 0x8, 0);

            RegisterField DESATOCPBT = new RegisterField("DESATOCPBT", 11, 13, accessibility.readwrite, "DESAT/OCP blanking time selection",
               OCPBTvaluecollection);


            // Bits 14 and 15 are inverted-sense switches: code 0 keeps the blanking time and code
            // 1 removes it, for OCP and DESAT respectively.
            RegisterField OCPBTDIS = new RegisterField("OCPBTDIS", 14, 14, accessibility.readwrite, "OCP blanking time disable",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("BTON : Enable blanking time", 0),
                   new FieldValue("BTOFF : Disable blanking time", 1)
               });

            RegisterField DESATBTDIS = new RegisterField("DESATBTDIS", 15, 15, accessibility.readwrite, "DESAT blanking time disable",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("BTON : Enable blanking time", 0),
                   new FieldValue("BTOFF : Disable blanking time", 1)
               });


            // Address 0x40 in SOTP, with nine fields.
            SCPC = new Register(0x40, "SCPC", "Short circuit protection configuration register", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                    DESATVL,
                    DESATERR,
                    DESATCS,
                    OCPVL1,
                    OCPVL2,
                    OCPERR,
                    DESATOCPBT,
                    OCPBTDIS,
                    DESATBTDIS
                });
        }
        /// <summary>
        /// Builds SPSML at 0x41 in SOTP. Its fields cover all 16 bits: OVLO2VL 0..3, UVLO2VL 4..7,
        /// OVLO3VL 8..9, UVLO3VL 10..11 and VCC2VL 12..15.
        /// </summary>
        void createSPSML()
        {
            ObservableCollection<FieldValue> OVLO2HLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // Nine entries, VOVLO2HL0..VOVLO2HL8 for codes 0..8; codes 9..15 of the 4-bit field
            // have no label.
            this.FieldValueCreator(OVLO2HLvaluecollection, "VOVLO2HL", 0x9, 0);

            // OVLO2VL
            RegisterField OVLO2VL = new RegisterField("OVLO2VL", 0, 3, accessibility.readwrite, "VCC2 over voltage protection threshold",
               OVLO2HLvaluecollection);

            // UVLO2VL
            ObservableCollection<FieldValue> UVLO2HLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // The base word here is the field name itself, so the labels read UVLO2VL0..UVLO2VL8,
            // again nine codes.
            this.FieldValueCreator(UVLO2HLvaluecollection, "UVLO2VL", 0x9, 0);

            RegisterField UVLO2VL = new RegisterField("UVLO2VL", 4, 7, accessibility.readwrite, "VCC2 under voltage protection threshold selection",
                UVLO2HLvaluecollection);

            ObservableCollection<FieldValue> OVLO3HLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // Three entries for codes 0..2; code 3 of the 2-bit field has no label. UVLO3VL below
            // gets the same count.
            this.FieldValueCreator(OVLO3HLvaluecollection, "VOVLO3HL", 0x3, 0);

            // OVLO3VL
            RegisterField OVLO3VL = new RegisterField("OVLO3VL", 8, 9, accessibility.readwrite, "VEE2 over voltage protection threshold selection",
                OVLO3HLvaluecollection);

            // UVLO3VL
            ObservableCollection<FieldValue> UVLO3HLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            this.FieldValueCreator(UVLO3HLvaluecollection, "VUVLO3HL", 0x3, 0);

            // UVLO3VL
            RegisterField UVLO3VL = new RegisterField("UVLO3VL", 10, 11, accessibility.readwrite, "VEE2 under voltage protection threshold selection",
                UVLO3HLvaluecollection);

            // OVSL
            ObservableCollection<FieldValue> VCC2VLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };

            // VOVSL0..VOVSL15 cover all 16 codes of bits 12..15.
            this.FieldValueCreator(VCC2VLvaluecollection, "VOVSL", 16, 0);
            // Flyback VCC2 target voltage setting
            RegisterField VCC2VL = new RegisterField("VCC2VL", 12, 15, accessibility.readwrite, "Flyback VCC2 target voltage setting",
                VCC2VLvaluecollection);
            // Address 0x41 in SOTP.
            SPSML = new Register(0x41, "SPSML", "Secondary power supply monitoring level register", accessibility.readwrite, registerspace.SOTP,
              new ObservableCollection<RegisterField>
                {
                    OVLO2VL,
                    UVLO2VL,
                    OVLO3VL,
                    UVLO3VL,
                    VCC2VL
                });
        }
        /// <summary>
        /// Builds SPSMER at 0x42 in SOTP. Fields sit at bits 0..1, 2..3, 4, 6, 8, 9, 10, 11 and 12;
        /// bits 5, 7 and 13..15 are not described.
        /// </summary>
        void CreateSPSMER()
        {
            // OVLO2ERR
            RegisterField OVLO2ERR = new RegisterField("OVLO2ERR", 0, 1, accessibility.readwrite, "VCC2 over voltage protection error register",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: TON/TOFF reaction hard turn off", 0),
                   new FieldValue("SOFTOFF: TON/TOFF reaction soft turn off", 1)
               });

            // UVLO2ERR
            RegisterField UVLO2ERR = new RegisterField("UVLO2ERR", 2, 3, accessibility.readwrite, "VCC2 und voltage protection error register",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: TON/TOFF reaction hard turn off", 0),
                   new FieldValue("SOFTOFF: TON/TOFF reaction soft turn off", 1)
               });
            //OVLO3ERR
            RegisterField OVLO3ERR = new RegisterField("OVLO3ERR", 4, 4, accessibility.readwrite, "VEE2 over voltage protection error register",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: TON/TOFF reaction hard turn off", 0),
                   new FieldValue("IGNORED: No TON/TOFF Reaction, send VEE=ok over CT, but DIAG flags set correctly", 1)
               });
            //UVLO3ERR
            RegisterField UVLO3ERR = new RegisterField("UVLO3ERR", 6, 6, accessibility.readwrite, "VEE2 under voltage protection error register",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF: TON/TOFF reaction hard turn off", 0),
                   new FieldValue("IGNORED: No TON/TOFF Reaction, send VEE=ok over CT, but DIAG flags set correctly", 1)
               });

            // ASCIGNOVLO2
            RegisterField ASCIGNOVLO2 = new RegisterField("ASCIGNOVLO2", 8, 8, accessibility.readwrite, "VCC2 over voltage protection ignored during ASC",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("NOTIGNORED", 0),
                   new FieldValue("IGNORED", 1)
               });
            // ASCIGNUVLO2
            RegisterField ASCIGNUVLO2 = new RegisterField("ASCIGNUVLO2", 9, 9, accessibility.readwrite, "VCC2 under voltage protection ignored during ASC",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("NOTIGNORED", 0),
                   new FieldValue("IGNORED", 1)
               });
            //MASK VOLTAGE PROTECTION DURING ACTIVE SHORT CIRCUIT
            RegisterField ASCIGNOVLO3 = new RegisterField("ASCIGNOVLO3", 10, 10, accessibility.readwrite, "VEE2 over voltage protection ignored during ASC",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("NOTIGNORED", 0),
                   new FieldValue("IGNORED", 1)
               });
            // Bits 8..11 each mask one supply fault during ASC. Code 1 ignores the fault and code
            // 0 keeps it active.
            RegisterField ASCIGNUVLO3 = new RegisterField("ASCIGNUVLO3", 11, 11, accessibility.readwrite, "VEE2 under voltage protection ignored during ASC",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("NOTIGNORED", 0),
                   new FieldValue("IGNORED", 1)
               });
            // ADAPTIVE FLYBACK POWER
            RegisterField ENADAAP = new RegisterField("ENADAAP", 12, 12, accessibility.readwrite, "Enable adaptive flyback power feature",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("DIS: disable feature", 0),
                   new FieldValue("EN: enable adaptive power feature", 1)
               });


            // Address 0x42 in SOTP, with nine fields.
            SPSMER = new Register(0x42, "SPSMER", "Secondary power supply monitoring error reaction register", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                    OVLO2ERR,
                    UVLO2ERR,
                    OVLO3ERR,
                    UVLO3ERR,
                    ASCIGNOVLO2,
                    ASCIGNUVLO2,
                    ASCIGNOVLO3,
                    ASCIGNUVLO3,
                    ENADAAP
                });
        }
        /// <summary>
        /// Builds STOFFC at 0x43 in SOTP: the plateau level in bits 0..3, the plateau time in bits
        /// 4..9 and the ramp setting in bits 10..15.
        /// </summary>
        void createSTOFFC()
        {
            // STOFFPVL
            ObservableCollection<FieldValue> STOFFPVLvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            // Thirteen entries, VPLT0..VPLT12 for codes 0..12; codes 13..15 of the 4-bit field
            // have no label.
            this.FieldValueCreator(STOFFPVLvalueCollection, "VPLT", 0xD, 0);
            RegisterField STOFFPVL = new RegisterField("STOFFPVL", 0, 3, accessibility.readwrite, "Soft off plateau voltage level",
               STOFFPVLvalueCollection);

            // STOFFPT
            ObservableCollection<FieldValue> STOFFPTvalueCollection = new ObservableCollection<FieldValue>();
            // Step 50 ns with no offset: code 1 gives "50.0 ns" and code 63 gives "3150.0 ns", for
            // 64 entries.
            for (ushort code = 0; code < 64; code++)
            {
                double value = 50.0 * code;
                string VString = "ttltOffplt = " + value.ToString("0.0") + " ns";
                // Code 0 does not get the computed "0.0 ns"; its label is replaced with "64*50ns",
                // the step count written out as text.
                if (code == 0)
                {
                    VString = "ttltOffplt = 64*50ns";
                }
                STOFFPTvalueCollection.Add(new FieldValue(VString, code));
            }

            // STOFFPT spans six bits, 4..9, so the 64 entries cover every code.
            RegisterField STOFFPT = new RegisterField("STOFFPT", 4, 9, accessibility.readwrite, "Soft off plateau time",
               STOFFPTvalueCollection);

            ObservableCollection<FieldValue> STOFFRCvalueCollection = new ObservableCollection<FieldValue>();
            // Step 25 ns with no special case: code 0 gives "0.0 ns" and code 63 gives "1575.0
            // ns".
            for (ushort code = 0; code < 64; code++)
            {
                double value = 25.0 * code;
                string VString = "tsoftoff = " + value.ToString("0.0") + " ns";
                STOFFRCvalueCollection.Add(new FieldValue(VString, code));
            }

            // STOFFRC spans bits 10..15, six bits, matching the 64 entries.
            RegisterField STOFFRC = new RegisterField("STOFFRC", 10, 15, accessibility.readwrite, "Soft off ramp down configuration",
               STOFFRCvalueCollection);


            // Address 0x43 in SOTP, with three fields covering all 16 bits.
            STOFFC = new Register(0x43, "STOFFC", "Soft off configuration register", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                    STOFFPVL,
                    STOFFPT,
                    STOFFRC
                });
        }
        /// <summary>
        /// Builds ADCSET at 0x44 in SOTP from three 2-bit fields in bits 0..5.
        /// </summary>
        void createADCSET()
        {
            // ADC1CS
            ObservableCollection<FieldValue> ADC1CSvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            // The five-argument overload adds a description, so labels read "IADCREF0: ADC1
            // current source 0" through "IADCREF3: ADC1 current source 3".
            this.FieldValueCreator(ADC1CSvalueCollection, "IADCREF", "ADC1 current source" , 0x4, 0);
            RegisterField ADC1CS = new RegisterField("ADC1CS", 0, 1, accessibility.readwrite, "ADC1 current source setting",
               ADC1CSvalueCollection);

            // ADC2CS
            ObservableCollection<FieldValue> ADC2CSvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            // Same base word as ADC1CS but with ADC2 text, in a separate list, giving "IADCREF2:
            // ADC2 current source 2" for code 2.
            this.FieldValueCreator(ADC2CSvalueCollection, "IADCREF", "ADC2 current source", 0x4, 0);
            RegisterField ADC2CS = new RegisterField("ADC2CS", 2, 3, accessibility.readwrite, "ADC2 current source setting",
               ADC2CSvalueCollection);

            
            ObservableCollection<FieldValue> ADCSRvalueCollection = new ObservableCollection<FieldValue>()
            {
            };
            // Labels run from "fSAMPLE0: ADC sample rate 0" to "fSAMPLE3: ADC sample rate 3".
            this.FieldValueCreator(ADCSRvalueCollection, "fSAMPLE", "ADC sample rate", 0x4, 0);
            RegisterField ADCSR = new RegisterField("ADCSR", 4, 5, accessibility.readwrite, "ADC sample rate selection",
               ADCSRvalueCollection);


            // Address 0x44 in SOTP.
            ADCSET = new Register(0x44, "ADCSET", "ADC1 and ADC2 additional settings", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                    ADC1CS,
                    ADC2CS,
                    ADCSR
                });
        }
        /// <summary>
        /// Builds GMOSMC at 0x45 in SOTP: GMERR in bit 0, GMBT in bits 1..2, OSMBT in bits 3..4 and
        /// GATEISVCCDIS in bit 5.
        /// </summary>
        void createGMOSMC()
        {
            RegisterField GMERR = new RegisterField("GMERR", 0, 0, accessibility.readwrite, "Gate monitoring error reaction",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("HARDOFF", 0),
                   new FieldValue("SOFTOFF", 1)
               });

            ObservableCollection<FieldValue> GMBTvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // Code 0 means monitoring off and codes 1..3 mean a blanking time. Code 0 gives
            // "tGMBTx0: Disable gate monitoring" and code 2 gives "tGMBTx2: Dynamic/static gate
            // monitoring blanking time 2".
            for (ushort code = 0; code < 4; code++)
            {
                string VString = "tGMBTx" + code.ToString() + ":";
                if (code == 0)
                {
                    VString = VString + " Disable gate monitoring";
                }
                else
                {
                    VString = VString + " Dynamic/static gate monitoring blanking time " + code.ToString();
                }
                GMBTvaluecollection.Add(new FieldValue(VString, code));
            }
            RegisterField GMBT = new RegisterField("GMBT", 1, 2, accessibility.readwrite, "Gate monitoring blanking time selection", GMBTvaluecollection);


            ObservableCollection<FieldValue> OSMBTvaluecollection = new ObservableCollection<FieldValue>();
            // Same scheme for output stage monitoring; code 3 reads "tOUTMBTx3: Dynamic/static
            // output stage monitoring blanking time 3".
            for (ushort code = 0; code < 4; code++)
            {
                string VString = "tOUTMBTx" + code.ToString() + ":";
                if (code == 0)
                {
                    VString = VString + " Disable output stage monitoring";
                }
                else
                {
                    VString = VString + " Dynamic/static output stage monitoring blanking time " + code.ToString();
                }
                OSMBTvaluecollection.Add(new FieldValue(VString, code));
            }
            RegisterField OSMBT = new RegisterField("OSMBT", 3, 4, accessibility.readwrite, "Output stage monitoring blanking time selection", OSMBTvaluecollection);

            // Inverted sense: code 0 sends the GATEISVCC information to the primary side and code
            // 1 stops it. The information is the GATEISVCC bit 6 seen in STATUSS and its mirrors.
            RegisterField GATEISVCCDIS = new RegisterField("GATEISVCCDIS", 5, 5, accessibility.readwrite, "Disable sending over GATEISVCC information to prim side",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("EN: GATEISVCC information is sent", 0),
                   new FieldValue("DIS: GATEISVCC information is not sent", 1)
               });

            // Address 0x45 in SOTP.
            GMOSMC = new Register(0x45, "GMOSMC", "Gate Monitoring and Output Stage Monitoring configuration register", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                    GMERR,
                    GMBT,
                    OSMBT,
                     GATEISVCCDIS
                });
        }
        /// <summary>
        /// Builds the AMCLPC register at 0x46 in SOTP. Its bit-0 field is also named AMCLPC, so
        /// inside this method the local variable hides the class field of the same name.
        /// </summary>
        void createAMCLPC()
        {
            // AMCLPC
            RegisterField AMCLPC = new RegisterField("AMCLPC", 0, 0, accessibility.readwrite, "Internal active miller clamping disable (GATE_CLAMPx not used for active clamping)",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("EN: Internal active miller clamping enabled", 0),
                   new FieldValue("DIS: Internal active miller clamping disabled", 1)
               });

            // EAMCEN
            RegisterField EAMCEN = new RegisterField("EAMCEN", 1, 1, accessibility.readwrite, "External active miller clamping enable (AMCLPx pins used for active clamping",
               new ObservableCollection<FieldValue>
               {
                   new FieldValue("DIS : External active miller clamping disabled", 0),
                   new FieldValue("EN : External active miller clamping enabled", 1)
               });

            // AMCVL
            ObservableCollection<FieldValue> AMCVLvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // Three entries, from "VCLAMPx0: Clamp threshold voltage 0" to "VCLAMPx2: ...", for
            // codes 0..2; code 3 of bits 2..3 has no label.
            this.FieldValueCreator(AMCVLvaluecollection, "VCLAMPx", "Clamp threshold voltage", 0x3, 0);
            RegisterField AMCVL = new RegisterField("AMCVL", 2, 3, accessibility.readwrite, "Active miller clamping threshold voltage level selection",
               AMCVLvaluecollection);

            // EAMCLPDEL
            ObservableCollection<FieldValue> EAMCLPDELvaluecollection = new ObservableCollection<FieldValue>()
            {
            };
            // Eight entries, TEAMCLPDELAY0..TEAMCLPDELAY7, filling the 3-bit EAMCLPDEL field at
            // bits 4..6.
            this.FieldValueCreator(EAMCLPDELvaluecollection, "TEAMCLPDELAY", "AMCLP Propagation delay", 0x8, 0);
            RegisterField EAMCLPDEL = new RegisterField("EAMCLPDEL", 4, 6, accessibility.readwrite, "External active miller clamping delay time of TON/TOFF",
               EAMCLPDELvaluecollection);

            // "this." is needed because the local RegisterField AMCLPC hides the field. Without
            // it, the line would try to assign a Register to the local variable. The unqualified
            // AMCLPC inside the initializer still means the local bit-0 field.
            this.AMCLPC = new Register(0x46, "AMCLPC", "Aactive Miller Clamping configuration", accessibility.readwrite, registerspace.SOTP,
               new ObservableCollection<RegisterField>
                {
                   AMCLPC,
                    EAMCEN,
                    AMCVL,
                    EAMCLPDEL
                });
        }
        /// <summary>
        /// Builds DIAGFLY at 0x28 in PUSER: single-bit flyback flags in bits 0, 1 and 3..11, plus
        /// the 4-bit state machine code FLYBFSM in bits 12..15. Bit 2 is not described.
        /// </summary>
        void createDIAGFLY()
        {
            RegisterField FLYBSCHKER = new RegisterField("FLYBSCHKER", 0, 0, accessibility.read, "Flyback error in self-check",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMAXTER = new RegisterField("FLYMAXTER", 1, 1, accessibility.read, "Flyback Start-Up Time (FLYMAXTUP) exceeded",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // FLYTMONER at bit 3 is the flag that FLYBACKC3's FLYOUTTRI reacts to.
            RegisterField FLYTMONER = new RegisterField("FLYTMONER", 3, 3, accessibility.read, "Flyback error in self-check",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOPPER = new RegisterField("FLYBOPPER", 4, 4, accessibility.read, "Flyback open pin error (ISENSEP)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOPNER = new RegisterField("FLYBOPNER", 5, 5, accessibility.read, "Flyback open pin error (ISENSEM)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOVLOER = new RegisterField("FLYBOVLOER", 6, 6, accessibility.read, "Flyback OVLO error (VBATS)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });

            RegisterField FLYBACT = new RegisterField("FLYBACT", 7, 7, accessibility.read, "Flyback is active and not in FAULT or ERROR recovery procedure",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMFUL = new RegisterField("FLYMFUL", 8, 8, accessibility.read, "Flyback 'fullpower' mode active",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMLOW = new RegisterField("FLYMLOW", 9, 9, accessibility.read, "Flyback 'lowpower' mode active",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYSTUP = new RegisterField("FLYSTUP", 10, 10, accessibility.read, "Flyback currently in one of startup phases IIa/b/c",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYRERR = new RegisterField("FLYRERR", 11, 11, accessibility.read, "Flyback currently in error handling loop (FLYRCYC not reached)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            // Despite its name, this list feeds FLYBFSM, not the FLYMLOW bit. It names eleven
            // codes; 0x06, 0x07, 0x0A, 0x0B and 0x0E have no label.
            ObservableCollection<FieldValue> FLYMLOW_Statevaluecollection = new ObservableCollection<FieldValue>()
            {
                new FieldValue ("RESET", 0x00),
                new FieldValue ("SELF_CHECK_HI_LO", 0x01),
                new FieldValue ("SOFT_CHARGE_A", 0x02),
                new FieldValue ("SOFT_CHARGE_B", 0x03),
                new FieldValue ("SOFT_CHARGE_C", 0x04),
                new FieldValue ("WAIT_LIFESIGN", 0x05),
                new FieldValue ("PWM_CHARGE_FULL_PWR", 0x08),
                new FieldValue ("PWM_CHARGE_LOW_PWR", 0x09),
                new FieldValue ("PWM_SKIP", 0x0C),
                new FieldValue ("CLR_ERR_DEAD_TIME", 0x0D),
                new FieldValue ("FAULT", 0x0F)
            };
            // FLYBFSM
            RegisterField FLYBFSM = new RegisterField("FLYBFSM", 12, 15, accessibility.read, "State machine States",
                FLYMLOW_Statevaluecollection);

            // Address 0x28 in PUSER, with twelve fields.
            DIAGFLY = new Register(0x28, "DIAGFLY", "Error diagnosis flyback", accessibility.read, registerspace.PUSER,
               new ObservableCollection<RegisterField>
                {
                   FLYBSCHKER,
                   FLYMAXTER,
                   FLYTMONER,
                   FLYBOPPER,
                   FLYBOPNER,
                   FLYBOVLOER,
                   FLYBACT,
                   FLYMFUL,
                   FLYMLOW,
                   FLYSTUP,
                   FLYRERR,
                   FLYBFSM
                });
        }
        /// <summary>
        /// Builds DIAGFLYSTCKY at 0x29 in PUSER. It holds sticky copies, with an S suffix, of
        /// DIAGFLY's bits 0, 1 and 3..11, and has no state machine field.
        /// </summary>
        void createDIAGFLYSTCKY()
        {
            RegisterField FLYBSCHKERS = new RegisterField("FLYBSCHKERS", 0, 0, accessibility.read, "Flyback error in self-check",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMAXTERS = new RegisterField("FLYMAXTERS", 1, 1, accessibility.read, "Flyback Start-Up Time (FLYMAXTUP) exceeded",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYTMONERS = new RegisterField("FLYTMONERS", 3, 3, accessibility.read, "Flyback error in self-check",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOPPERS = new RegisterField("FLYBOPPERS", 4, 4, accessibility.read, "Flyback open pin error (ISENSEP)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOPNERS = new RegisterField("FLYBOPNERS", 5, 5, accessibility.read, "Flyback open pin error (ISENSEM)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYBOVLOERS = new RegisterField("FLYBOVLOERS", 6, 6, accessibility.read, "Flyback OVLO error (VBATS)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });

            RegisterField FLYBACTS = new RegisterField("FLYBACTS", 7, 7, accessibility.read, "Flyback is active and not in FAULT or ERROR recovery procedure",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMFULS = new RegisterField("FLYMFULS", 8, 8, accessibility.read, "Flyback 'fullpower' mode active",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYMLOWS = new RegisterField("FLYMLOWS", 9, 9, accessibility.read, "Flyback 'lowpower' mode active",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYSTUPS = new RegisterField("FLYSTUPS", 10, 10, accessibility.read, "Flyback currently in one of startup phases IIa/b/c",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });
            RegisterField FLYRERRS = new RegisterField("FLYRERRS", 11, 11, accessibility.read, "Flyback currently in error handling loop (FLYRCYC not reached)",
                new ObservableCollection<FieldValue>
                {
                   new FieldValue("SET", 1),
                   new FieldValue("NOTSET", 0)
                });


            // Address 0x29, with eleven fields in ascending bit order.
            DIAGFLYSTCKY = new Register(0x29, "DIAGFLYSTCKY", "Error diagnosis flyback sticky", accessibility.read, registerspace.PUSER,
              new ObservableCollection<RegisterField>
                {
                   FLYBSCHKERS,
                   FLYMAXTERS,
                   FLYTMONERS,
                   FLYBOPPERS,
                   FLYBOPNERS,
                   FLYBOVLOERS,
                   FLYBACTS,
                   FLYMFULS,
                   FLYMLOWS,
                   FLYSTUPS,
                   FLYRERRS
                });
        }
        /// <summary>
        /// Appends to the given collection and never clears it, so entries added beforehand stay in
        /// front. Because start is a byte, generated codes begin no higher than 255.
        /// </summary>
        void FieldValueCreator(ObservableCollection<FieldValue> reference, string baseword, uint count, byte start)
        {
            // The label suffix and the stored value both count from start. A count of 0 adds
            // nothing. The sum is narrowed to ushort, so start plus count has to stay within
            // 0..65535. Example: ("VOCPD", 4, 0) appends VOCPD0..VOCPD3 with codes 0..3.
            for (uint index = 0; index < count; index++)
            {
                // start + index is computed as uint, because byte widens to uint. The same sum
                // supplies both the label digits and the stored code, so the label number always
                // equals the code.
                reference.Add(new FieldValue(baseword + (start + index).ToString(), (ushort)(start + index)));
            }
        }
        /// <summary>
        /// Same loop as the overload above, but each label also carries a description. Example:
        /// ("fSAMPLE", "ADC sample rate", 4, 0) appends "fSAMPLE0: ADC sample rate 0" through
        /// "fSAMPLE3: ADC sample rate 3", with codes 0..3.
        /// </summary>
        void FieldValueCreator(ObservableCollection<FieldValue> reference, string baseword, string description, uint count, byte start)
        {
            for (uint index = 0; index < count; index++)
            {
                // The code number appears twice in the label, once after the base word and once
                // after the description.
                reference.Add(new FieldValue(baseword + (start + index).ToString() + ": " + description + " " + (start + index).ToString(), (ushort)(start + index)));
            }
        }
    }

    /// <summary>
    /// Public fields so XmlSerializer can write them; filled by DumpRegistersXML.
    /// </summary>
    public class xmlRegisterDetailed
    {
        /// <summary>
        /// Register addresses in this map run from 0x00 to 0x47, so a byte holds them.
        /// XmlSerializer writes a byte in decimal, so 0x2A appears as 42 in the file.
        /// </summary>
        public Byte address;
        public String name;
        public String description;
        /// <summary>
        /// Enum-typed fields such as this one and Accesslevel are written by member name, not by
        /// number.
        /// </summary>
        public registerspace registerspace;
        /// <summary>
        /// Filled from the register's fields in order. DumpRegistersXML always sets it, so the
        /// element is present even when it is empty.
        /// </summary>
        public Collection<xmlRegisterFieldDetailed> fields;
    }

    /// <summary>
    /// One exported RegisterField. It has no explicit constructor, so the implicit public
    /// parameterless constructor that XmlSerializer needs is present.
    /// </summary>
    public class xmlRegisterFieldDetailed
    {
        public accessibility Accesslevel;
        public String Description;
        /// <summary>
        /// Copied from RegisterField.FieldLength as it stands, without being checked against the
        /// start and stop bits.
        /// </summary>
        public uint FieldLength;
        public uint FieldStartBit;
        public uint FieldStopBit;
        public String FieldString;
        public Collection<xmlRegisterFieldValueDetailed> values;
    }

    public class xmlRegisterFieldValueDetailed
    {
        /// <summary>
        /// UInt16 matches the ushort codes FieldValue is built with, so every code from 0 to 65535
        /// round-trips unchanged.
        /// </summary>
        public UInt16 Value;
        /// <summary>
        /// The label text as built, for example "tdead = 25.0 ns" or "SET".
        /// </summary>
        public String ValueString;
    }
}
