using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;


namespace WPFControl
{
    /// <summary>
    /// Wraps two delegates as an ICommand. A null canExecute leaves the command always enabled; a
    /// null execute is not checked and fails only when the command runs.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        /// <summary>
        /// Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on its own
        /// input events, so callers never raise this event themselves.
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

    public class FieldViewModel : ViewModelBase
    {
        RegisterField mField;

        private String _fieldname;
        private String _fieldDescription;
        private bool _IsEnabled;
        private ObservableCollection<FieldValue> _FieldSettings;
        private String _SelectionChangedColor;

        FieldValue SelecedValuePrevious;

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

        /// <summary>
        /// Reading has a side effect. The colour turns "#AB377A" only if the model's value differs
        /// from the one last read or set here. The read then makes that value the new baseline, so
        /// the next read shows "#5EA290" again.
        /// </summary>
        public FieldValue SelectedValue
        {
            get
            {
                if (mField.SelectedValue != SelecedValuePrevious)
                {
                    SelectionChangedColor = "#AB377A";
                }
                else
                {
                    SelectionChangedColor = "#5EA290";
                }
                SelecedValuePrevious = mField.SelectedValue;
                return mField.SelectedValue;
            }
            set
            {
                // Unhooked during the write so the model's own change event does not raise
                // SelectedValue a second time. The register still sees the change and writes it
                // out. Setting the baseline keeps the next read from flagging this change.
                mField.SelectedValueChanged -= OnSelectedValueChanged;
                mField.SelectedValue = value;
                SelecedValuePrevious = value;
                OnPropertyChanged("SelectedValue");
                mField.SelectedValueChanged += OnSelectedValueChanged;
            }
        }

        public ICommand FieldChanged { get; set; }

        public FieldViewModel(RegisterField field, RegisterViewModel parent)
        {
            FieldName = field.FieldString;
            FieldSettings = field.Values;
            mField = field;
            SelectionChangedColor = "#5EA290";
            FieldDescription = field.Description;

            // Only read-only fields are disabled; an unknown access level also leaves the field
            // disabled.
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

            mField.SelectedValueChanged += OnSelectedValueChanged;
        }
        
        void OnSelectedValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("SelectedValue");
        }
    }
}
