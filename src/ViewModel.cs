/*
 * Defines the register data model shared with Model and the WPF view models bound to it. A
 * Register owns its fields: assigning content splits the 16-bit value into each field's bits.
 * Changing a field merges its bits back into content and raises
 * RegisterContentUpdatedByValueChange, which Model turns into an SPI write, plus
 * RegisterContentChanged for display. Each RegisterViewModel wraps one Register and one
 * FieldViewModel or BaseFieldViewModel per field; these listen to the fields' SelectedValueChanged
 * event and raise PropertyChanged so bindings refresh. MyViewModel builds that list and a
 * SelectionTreeViewModel that groups register names by register space.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;


namespace WPFControl
{
    /// <summary>
    /// ICommand that runs a delegate; with no canExecute delegate it is always enabled.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        /// <summary>
        /// Handlers are forwarded to CommandManager.RequerySuggested, so WPF re-queries CanExecute
        /// whenever it re-evaluates commands; this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }
        
        public bool CanExecute(object parameter)
        {
            return (this.canExecute == null) || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }

    /// <summary>
    /// Binds one field with named values to a selector. Reads and writes go straight to the
    /// RegisterField, so picking a value rewrites the register and, through Model, the chip.
    /// </summary>
    public class FieldViewModel : ViewModelBase
    {
        RegisterField mField;

        private String _fieldname;
        private String _fieldDescription;
        private bool _IsEnabled;
        private ObservableCollection<FieldValue> _FieldSettings;
        /// <summary>
        /// Highlight colour: #AB377A when the selection changed since the last read of
        /// SelectedValue, #5EA290 otherwise.
        /// </summary>
        private String _SelectionChangedColor;

        /// <summary>
        /// Selection seen at the previous read of SelectedValue. It starts null, so the first read
        /// of a field that already has a selection counts as a change.
        /// </summary>
        FieldValue SelectedValuePrevious;

        public String FieldName
        {
            get { return _fieldname; }
            set
            {
                _fieldname = value;
                OnPropertyChanged("FieldName");
            }
        }
        
        public String FieldDescription
        {
            get { return _fieldDescription; }
            set
            {
                _fieldDescription = value;
                OnPropertyChanged("FieldDescription");
            }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public ObservableCollection<FieldValue> FieldSettings
        {
            get { return _FieldSettings; }
            set
            {
                _FieldSettings = value;
                OnPropertyChanged("FieldSettings");
            }
        }

        public String SelectionChangedColor
        {
            get { return _SelectionChangedColor; }
            set
            {
                _SelectionChangedColor = value;
                OnPropertyChanged("SelectionChangedColor");
            }
        }

        public FieldValue SelectedValue
        {
            // Reading has side effects: the getter compares by reference against the previous
            // read, sets the colour, then records the current value. A change that arrives from a
            // hardware read is highlighted on the next read only, and the read after that turns
            // the colour back.
            get
            {
                if (mField.SelectedValue != SelectedValuePrevious)
                {
                    SelectionChangedColor = "#AB377A";
                }
                else
                {
                    SelectionChangedColor = "#5EA290";
                }
                SelectedValuePrevious = mField.SelectedValue;
                return mField.SelectedValue;
            }
            // The handler is detached during the assignment so the field's own change event does
            // not raise a second PropertyChanged. Recording the value as previous keeps a user's
            // own pick from being highlighted. Assigning the field rewrites the register content
            // and triggers its write.
            set
            {
                mField.SelectedValueChanged -= OnSelectedValueChanged;
                mField.SelectedValue = value;
                SelectedValuePrevious = value;
                OnPropertyChanged("SelectedValue");
                mField.SelectedValueChanged += OnSelectedValueChanged;
            }
        }

        public ICommand FieldChanged { get; set; }

        /// <summary>
        /// Read-only fields are disabled, read/write and write fields enabled. FieldSettings is the
        /// field's own Values collection, not a copy.
        /// </summary>
        public FieldViewModel(RegisterField field, RegisterViewModel parent)
        {
            FieldName = field.FieldString;
            FieldSettings = field.Values;
            mField = field;
            SelectionChangedColor = "#5EA290";
            FieldDescription = field.Description;

            switch (field.Accesslevel)
            {
                case accessibility.read:
                    IsEnabled = false;
                    break;
                case accessibility.readwrite:
                    IsEnabled = true;
                    break;
                case accessibility.write:
                    IsEnabled = true;
                    break;
                default:
                    break;
            }

            // This subscription lets hardware reads and other writers refresh the binding through
            // OnSelectedValueChanged.
            mField.SelectedValueChanged += OnSelectedValueChanged;
        }
        
        void OnSelectedValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("SelectedValue");
        }
    }

    /// <summary>
    /// FieldViewModel's counterpart for a field without named values: it shows and sets the
    /// field's number directly.
    /// </summary>
    public class BaseFieldViewModel : ViewModelBase
    {
        RegisterFieldBase mField;

        public String FieldName
        {
            get { return mField.FieldString; }
        }

        public String FieldDescription
        {
            get { return mField.Description; }
        }

        // Same rule as FieldViewModel: only read-only fields are disabled.
        public bool IsEnabled
        {
            get { return mField.Accesslevel == accessibility.readwrite || mField.Accesslevel == accessibility.write; }
        }

        /// <summary>
        /// Setting goes through the field's setter, which rewrites the register. The field's change
        /// event then raises PropertyChanged here as well, because this class does not detach its
        /// handler the way FieldViewModel does.
        /// </summary>
        public UInt16 SelectedNumValue
        {
            get { return mField.SelectedNumValue; }
            set { mField.SelectedNumValue = value; }
        }

        /// <summary>
        /// Every property reads the field live, so only SelectedNumValue needs change notification.
        /// </summary>
        public BaseFieldViewModel(RegisterFieldBase field, RegisterViewModel parent)
        {
            mField = field;
            mField.SelectedValueChanged += OnSelectedValueChanged;
        }

        void OnSelectedValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("SelectedNumValue");
        }
    }

    /// <summary>
    /// Top view model, set by the host as the control's DataContext.
    /// </summary>
    public class MyViewModel : ViewModelBase
    {
        private ObservableCollection<RegisterViewModel> _Registers;
        private SelectionTreeViewModel _SelectionTree;

        public ObservableCollection<RegisterViewModel> Registers
        {
            get { return _Registers; }
            set
            {
                _Registers = value;
                OnPropertyChanged("Registers");
            }
        }

        public SelectionTreeViewModel SelectionTree
        {
            get { return _SelectionTree; }
            set
            {
                _SelectionTree = value;
                OnPropertyChanged("SelectionTree");
            }
        }

        /// <summary>
        /// Creates one RegisterViewModel per register in AllRegisters order, then builds the tree
        /// from the same model.
        /// </summary>
        public MyViewModel(Model datamodel)
        {
            Registers = new ObservableCollection<RegisterViewModel>();
            foreach (Register thisRegister in datamodel.AllRegisters)
                Registers.Add(new RegisterViewModel(thisRegister, this));
            SelectionTree = new SelectionTreeViewModel(datamodel);
        }
    }

    /// <summary>
    /// Access level of registers and fields. In the field view models, read disables editing; at
    /// register level, serializeRegisters saves only readwrite registers.
    /// </summary>
    public enum accessibility
    {
        read,
        write,
        readwrite
    };

    // The register tree lists the spaces in this order.
    public enum registerspace
    {
        POTP,
        PUSER,
        SOTP,
        SUSER
    };

    /// <summary>
    /// A 16-bit register split into bit fields. Fields holds fields with named values and
    /// BaseFields plain numeric ones; either may be null depending on the constructor used, and
    /// every loop over them checks for that.
    /// </summary>
    public class Register
    {
        // public members
        private Byte _address;
        String _name;
        String _description;
        accessibility _accesslevel;
        registerspace _registerspace;

        public ObservableCollection<RegisterField> Fields;
        public ObservableCollection<RegisterFieldBase> BaseFields;

        /// <summary>
        /// Setting content also rewrites every field from the new value without raising the write
        /// event.
        /// </summary>
        public UInt16 content
        {
            get { return _content; }
            set { _content = value; setFieldValues(value); }
        }
        public Byte Address
        {
            get { return _address; }
        }
        public String Name
        {
            get { return _name; }
        }
        public String Description
        {
            get { return _description; }
        }
        public accessibility AccessLevel
        {
            get { return _accesslevel; }
        }
        public registerspace RegisterSpace
        {
            get { return _registerspace; }
        }
        /// <summary>
        /// RegisterContentUpdatedByValueChange fires when a field edit or setContentExternal
        /// changed content and Model should write it. RegisterContentUpdatedDirectly fires when
        /// assigned content has been pushed into the fields. RegisterContentChanged fires in both
        /// cases, so setContentExternal raises it twice.
        /// </summary>
        public event EventHandler RegisterContentUpdatedByValueChange;
        public event EventHandler RegisterContentUpdatedDirectly;
        public event EventHandler RegisterContentChanged;

        // private members
        UInt16 _content;

        // public functions
        public Register(Byte register_address, String name, String description, accessibility accesslevel, registerspace space, ObservableCollection<RegisterField> fields)
        {
            initRegisterBasics(register_address, name, description, accesslevel, space);
            Fields = fields;
            BaseFields = null;
            registerContentUpdate();
        }

        public Register(Byte register_address, String name, String description, accessibility accesslevel, registerspace space, ObservableCollection<RegisterFieldBase> basefields)
        {
            initRegisterBasics(register_address, name, description, accesslevel, space);
            Fields = null;
            BaseFields = basefields;
            registerContentUpdate();
        }

        public Register(Byte register_address, String name, String description, accessibility accesslevel, registerspace space, ObservableCollection<RegisterField> fields, ObservableCollection<RegisterFieldBase> basefields)
        {
            initRegisterBasics(register_address, name, description, accesslevel, space);
            Fields = fields;
            BaseFields = basefields;
            registerContentUpdate();
        }

        private void initRegisterBasics(Byte register_address, String name, String description, accessibility accesslevel, registerspace space)
        {
            _address = register_address;
            _name = name;
            _description = description;
            _accesslevel = accesslevel;
            _registerspace = space;
        }
        /// <summary>
        /// Hooks setContent to each field's change event; setFieldValues detaches and re-attaches
        /// these handlers around its own updates.
        /// </summary>
        private void registerContentUpdate()
        {
            if (Fields != null)
            {
                foreach (RegisterField thisField in Fields)
                    thisField.SelectedValueChanged += setContent;
            }
            if (BaseFields != null)
            {
                foreach (RegisterFieldBase thisBaseField in BaseFields)
                    thisBaseField.SelectedValueChanged += setContent;
            }
        }

        private void unregisterContentUpdate()
        {
            if (Fields != null)
            {
                foreach (RegisterField thisField in Fields)
                    thisField.SelectedValueChanged -= setContent;
            }
            if (BaseFields != null)
            {
                foreach (RegisterFieldBase thisBaseField in BaseFields)
                    thisBaseField.SelectedValueChanged -= setContent;
            }
        }

        /// <summary>
        /// Merges one field's number into content. With FieldStartBit 4 and FieldLength 3 the mask
        /// is 7 &lt;&lt; 4 = 0x70, so bits 4 to 6 are cleared, and a value of 5 then sets 0x50. The
        /// number is not masked to the field width, so it must fit in FieldLength bits or it lands
        /// in neighbouring bits.
        /// </summary>
        private void setContent(object sender, EventArgs e)
        {
            RegisterFieldBase thisField = (RegisterFieldBase)sender;
            // clear old settings for this field
            _content &= (UInt16)~((((UInt16)Math.Pow(2, thisField.FieldLength)) - 1) << (UInt16)thisField.FieldStartBit);
            // set new values to register content
            _content |= (UInt16)(thisField.SelectedNumValue << (UInt16)thisField.FieldStartBit);

            // The backing field is changed directly, not through content, so the fields are not
            // split again. The two events then trigger the SPI write and the display refresh.
            RegisterContentUpdatedByValueChange?.Invoke(this, new EventArgs());
            RegisterContentChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// For content from outside, such as a loaded file. The content setter updates the fields
        /// first, and the write event is raised afterwards, so the register is written even though
        /// no field handler ran.
        /// </summary>
        public void setContentExternal(UInt16 Content)
        {
            content = Content;
            RegisterContentUpdatedByValueChange?.Invoke(this, new EventArgs());
            RegisterContentChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Splits content into every field. The field handlers are detached for the duration, so
        /// assigning field values does not call setContent and start one write per field.
        /// </summary>
        private void setFieldValues(UInt16 content)
        {
            unregisterContentUpdate();
            
            UInt16 fieldValue;
            if (Fields != null)
            {
                foreach (RegisterField thisField in Fields)
                {
                    // Example: content 0x0050 with start bit 4 and length 3 gives (0x50 >> 4) & 7
                    // = 5. A named field then selects the FieldValue whose Value is 5. If none
                    // matches, the previous selection stays; if several match, the last one wins.
                    fieldValue = (UInt16)((content >> (UInt16)thisField.FieldStartBit) & ((UInt16)Math.Pow(2, thisField.FieldLength) - 1));
                    foreach (FieldValue thisFieldValue in thisField.Values)
                    {
                        if (fieldValue == thisFieldValue.Value)
                            thisField.SelectedValue = thisFieldValue;
                    }
                }
            }
            if (BaseFields != null)
            {
                foreach (RegisterFieldBase thisField in BaseFields)
                {
                    fieldValue = (UInt16)((content >> (UInt16)thisField.FieldStartBit) & ((UInt16)Math.Pow(2, thisField.FieldLength) - 1));
                    thisField.SelectedNumValue = fieldValue;
                }
            }

            // Raised while the handlers are still detached; listeners already see the fields
            // matching content.
            RegisterContentUpdatedDirectly?.Invoke(this, new EventArgs());
            RegisterContentChanged?.Invoke(this, new EventArgs());

            registerContentUpdate();
        }
    }

    /// <summary>
    /// Bit range of a register that holds a plain number.
    /// </summary>
    public class RegisterFieldBase
    {
        // public members
        public String FieldString;
        public uint FieldStartBit;
        public uint FieldStopBit;
        public uint FieldLength;
        accessibility _Accesslevel;
        UInt16 _SelectedNumValue;
        String _Description;


        // properties
        public String Description
        {
            get { return _Description; }
        }

        public accessibility Accesslevel
        {
            get { return _Accesslevel; }
        }

        /// <summary>
        /// Raises SelectedValueChanged on every assignment, even when the value is unchanged. That
        /// one event drives both the register merge and the view model refresh.
        /// </summary>
        public UInt16 SelectedNumValue
        {
            get { return _SelectedNumValue; }
            set
            {
                _SelectedNumValue = value;
                SelectedValueChanged?.Invoke(this, new EventArgs());
            }
        }
        
        // events
        public event EventHandler SelectedValueChanged;

        // public functions
        public RegisterFieldBase(String fieldstring, uint fieldstartbit, uint fieldstopbit, accessibility accesslevel, String description)
        {
            FieldString = fieldstring;
            FieldStartBit = fieldstartbit;
            FieldStopBit = fieldstopbit;
            _Accesslevel = accesslevel;
            _Description = description;
            // Unsigned arithmetic: bits 4 to 6 give 3. FieldStopBit must be at least
            // FieldStartBit.
            FieldLength = fieldstopbit - fieldstartbit + 1;
        }
    }

    /// <summary>
    /// Adds a list of named values; SelectedValue is the chosen entry and SelectedNumValue mirrors
    /// its number.
    /// </summary>
    public class RegisterField : RegisterFieldBase
    {
        // properties
        public ObservableCollection<FieldValue> Values;

        // private members
        FieldValue _SelectedValue;

        // properties
        public FieldValue SelectedValue
        {
            get { return _SelectedValue; }
            // The number is assigned after the entry, so change handlers that read SelectedValue
            // already see the new entry. Assigning null throws when value.Value is read.
            set
            {
                _SelectedValue = value;
                SelectedNumValue = value.Value;
            }
        }

        // public functions

        public RegisterField(String fieldstring, uint fieldstartbit, uint fieldstopbit, accessibility accesslevel, String description, ObservableCollection<FieldValue> values) : base(fieldstring, fieldstartbit, fieldstopbit, accesslevel, description)
        {
            Values = values;
        }
    }


    /// <summary>
    /// Raw number that a field value stands for.
    /// </summary>
    public class FieldValueBase
    {

        public FieldValueBase(UInt16 value)
        {
            Value = value;
        }

        // public members
        public UInt16 Value { get; set; }
    }

    /// <summary>
    /// A number with an optional display label; the one-argument constructor leaves ValueString
    /// null.
    /// </summary>
    public class FieldValue : FieldValueBase
    {
        // properties
        public String ValueString { get; set; }

        // public functions
        public FieldValue(String valuestring, UInt16 value) : base(value)
        {
            ValueString = valuestring;
        }
        public FieldValue(UInt16 value) : base(value)
        {
            ValueString = null;
        }
    }

    /// <summary>
    /// Display wrapper for one Register: header, address and value line, access colour and label,
    /// space name, and one child view model per field.
    /// </summary>
    public class RegisterViewModel : ViewModelBase
    {
        MyViewModel mParentViewModel;

        private String _RegisterHeader;
        private String _RegisterName;
        private String _RegisterDetails;
        private ObservableCollection<FieldViewModel> _Fields;
        private ObservableCollection<BaseFieldViewModel> _BaseFields;
        private String _accessibilityColor;
        private String _accessibilityString;
        private String _registerspaceString;

        Register mregister;

        public String RegisterHeader
        {
            get { return _RegisterHeader; }
            set
            {
                _RegisterHeader = value;
                OnPropertyChanged("RegisterHeader");
            }
        }

        public String RegisterName
        {
            get { return _RegisterName; }
        }

        public String RegisterDetails
        {
            get { return _RegisterDetails; }
            set
            {
                _RegisterDetails = value;
                OnPropertyChanged("RegisterDetails");
            }
        }

        public ObservableCollection<FieldViewModel> Fields
        {
            get { return _Fields; }
            set
            {
                _Fields = value; 
                OnPropertyChanged("Fields");
            }
        }

        public ObservableCollection<BaseFieldViewModel> BaseFields
        {
            get { return _BaseFields; }
            set
            {
                _BaseFields = value;
                OnPropertyChanged("BaseFields");
            }
        }


        public String AccessibilityColor
        {
            get { return _accessibilityColor; }
            set
            {
                _accessibilityColor = value;
                OnPropertyChanged("AccessibilityColor");
            }
        }

        public String AccessibilityString
        {
            get { return _accessibilityString; }
            set
            {
                _accessibilityString = value;
                OnPropertyChanged("AccessibilityString");
            }
        }

        public String RegisterSpaceString
        {
            get { return _registerspaceString; }
            set
            {
                _registerspaceString = value;
                OnPropertyChanged("RegisterSpaceString");
            }
        }

        public ICommand FieldChanged { get; set; }

        public RegisterViewModel(Register reg, MyViewModel parent)
        {
            Fields = new ObservableCollection<FieldViewModel>();
            BaseFields = new ObservableCollection<BaseFieldViewModel>();
            mParentViewModel = parent;

            mregister = reg;
            _RegisterName = reg.Name;
            
            switch (reg.AccessLevel)
            {
                case accessibility.read:
                    AccessibilityColor = "#c8c0c2";
                    AccessibilityString = "Read";
                    break;

                case accessibility.readwrite:
                    AccessibilityColor = "#AEC067";
                    AccessibilityString = "Read/Write";
                    break;

                case accessibility.write:
                    AccessibilityColor = "#FFE054";
                    AccessibilityString = "Write";
                    break;
            }

            // Gives the enum member name, e.g. POTP.
            RegisterSpaceString = reg.RegisterSpace.ToString();

            if(reg.Fields != null)
            {
                foreach (RegisterField thisField in reg.Fields)
                    Fields.Add(new FieldViewModel(thisField, this));
            }

            if (reg.BaseFields != null)
            {
                foreach (RegisterFieldBase thisField in reg.BaseFields)
                    BaseFields.Add(new BaseFieldViewModel(thisField, this));
            }

            // Called once with null arguments to fill the texts before the subscriptions below
            // take over on each content change.
            setRegisterHeader(null, null);
            setRegisterDetails(null, null);

            reg.RegisterContentChanged += setRegisterHeader;
            reg.RegisterContentChanged += setRegisterDetails;
        }

        private void setRegisterHeader(Object sender, EventArgs e)
        {
            RegisterHeader = mregister.Name + " - " + mregister.Description;
        }

        /// <summary>
        /// BitConverter.ToString on one byte yields two hex digits and X4 pads content to four, so
        /// address 0x0A holding 0x50 shows as Address: 0x0A, Value: 0x0050.
        /// </summary>
        private void setRegisterDetails(Object sender, EventArgs e)
        {
            RegisterDetails = "Address: 0x" + System.BitConverter.ToString(new Byte[] { mregister.Address }) + ", Value: 0x" + mregister.content.ToString("X4");
        }
    }

    /// <summary>
    /// Node of the selection tree: a title and its child nodes, which start empty.
    /// </summary>
    public class TreeViewItem: ViewModelBase
    {
        private String _Title;
        private ObservableCollection<TreeViewItem> _SubItem;

        public String Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }
        public ObservableCollection<TreeViewItem> SubItem
        {
            get { return _SubItem; }
            set
            {
                _SubItem = value;
                OnPropertyChanged("SubItem");
            }
        }

        public TreeViewItem(String title)
        {
            Title = title;
            SubItem = new ObservableCollection<TreeViewItem>();
        }
    }

    public class SelectionTreeViewModel : ViewModelBase
    {
        Model mDatamodel;

        private ObservableCollection<TreeViewItem> _tree;

        public ObservableCollection<TreeViewItem> tree
        {
            get { return _tree; }
            set
            {
                _tree = value;
                OnPropertyChanged("tree");
            }
        }

        public SelectionTreeViewModel(Model datamodel)
        {
            mDatamodel = datamodel;
            createTree();
        }

        /// <summary>
        /// Builds one root titled All Registers with one child per register space in enum order.
        /// Each register's name then goes under the child whose title equals its space name,
        /// keeping AllRegisters order. The tree is built once, so later changes to AllRegisters do
        /// not appear in it.
        /// </summary>
        private void createTree()
        {
            tree = new ObservableCollection<TreeViewItem>();

            tree.Add(new TreeViewItem("All Registers"));
            foreach (registerspace thisSpace in Enum.GetValues(typeof(registerspace)))
            {
                tree[0].SubItem.Add(new TreeViewItem(thisSpace.ToString()));
            }

            foreach (TreeViewItem spaceItem in tree[0].SubItem)
            {
                foreach (Register thisRegister in mDatamodel.AllRegisters)
                {
                    if (thisRegister.RegisterSpace.ToString() == spaceItem.Title)
                    {
                        spaceItem.SubItem.Add(new TreeViewItem(thisRegister.Name));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Property names are passed as strings and must match the property exactly, or bound controls
    /// will not refresh.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(String PropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }
}
