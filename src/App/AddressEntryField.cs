/*
 * Holds one editable memory entry: a description, a hexadecimal address string, a value kind, a
 * read-only flag and optional preset pairs, each raising change notifications and serialized with
 * System.Text.Json under fixed property names. Commit pulls the current text from process memory
 * into the cached value without writing anything. Assigning Value from outside goes through its
 * setter, which calls the memory writer before it stores the value and notifies. Preset text is
 * parsed lazily into a dictionary and a sorted default collection view that a drop-down can bind
 * to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Data;

namespace App
{
    public sealed class AddressEntryField : ValueEditor
    {
        /// <summary>
        /// Stays null or empty until Guid is first read, at which point a new identifier is
        /// generated and kept.
        /// </summary>
        private string _uid;
        private bool _isFocused;
        private string _address;
        private string _comboBoxValues;
        private bool _readOnly;
        private bool _isPromo;
        private ICollectionView _collectionView;
        private Dictionary<string, string> _comboBoxValuesDictionary;
        private string _value;
        public int Version = 1;
        private string _description = ResourceStringTable.GetString(104992636);
        private ValueKind _displayMode = ValueKind.Int32Hex;

        [JsonPropertyName(".,.,..,.;.,.,.;;;.;.,,,,....;;")]
        public string Guid
        {
            get
            {
                // The identifier is created lazily, so an entry loaded without one gets a fresh
                // one on first read, and later reads return the same value; no change notification
                // is raised for it.
                if (string.IsNullOrEmpty(_uid))
                    _uid = System.Guid.NewGuid().ToString();
                return _uid;
            }
            set
            {
                if (value == _uid)
                    return;
                _uid = value;
                OnPropertyChanged(nameof(Guid));
            }
        }

        /// <summary>
        /// Not serialized and raises no notification; Commit checks it so a memory refresh does not
        /// replace the value while the field has focus.
        /// </summary>
        [JsonIgnore()]
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                _isFocused = value;
            }
        }

        [JsonPropertyName(",,.,,,;..,;,.,,,,;.;,,;;..;,,.")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (value == _description)
                    return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        [JsonPropertyName(",,,.;;,,.;,,..;;;,.;,,;,,;;;,;")]
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                if (value == _address)
                    return;
                _address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        [JsonPropertyName(".,.,.,,,;.;..;;..;;,;;;;..;;;;")]
        public string ComboBoxValues
        {
            get
            {
                return _comboBoxValues;
            }
            set
            {
                if (value == _comboBoxValues)
                    return;
                _comboBoxValues = value;
                OnPropertyChanged(nameof(ComboBoxValues));
            }
        }

        [JsonPropertyName(";;.;;.;,;;,,,,;,;..;.;.,.;;,;.")]
        public ValueKind Type
        {
            get
            {
                return _displayMode;
            }
            set
            {
                if (value == _displayMode)
                    return;
                _displayMode = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        [JsonPropertyName(".,;;;.,.,.,;,...;,;;,;.,.,...,")]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                if (value == _readOnly)
                    return;
                _readOnly = value;
                OnPropertyChanged(nameof(ReadOnly));
            }
        }

        [JsonPropertyName(".,;;;...,.,;,...;,;;,;.,.,,,..,")]
        public bool IsPromo
        {
            get
            {
                return _isPromo;
            }
            set
            {
                if (value == _isPromo)
                    return;
                _isPromo = value;
                OnPropertyChanged(nameof(IsPromo));
            }
        }

        /// <summary>
        /// Splits ComboBoxValues on the session's line separators, dropping empty entries, and
        /// splits each entry at ':'. For example, entries "1:On" and "0:Off" give keys "1" and "0"
        /// with values "On" and "Off"; "a:b:c" keeps only "b". An entry without ':' or a repeated
        /// key makes this throw.
        /// </summary>
        public void BuildComboBoxDictionary()
        {
            // Must be assigned first, because the getter used below calls this method again
            // whenever the field is null.
            _comboBoxValuesDictionary = new Dictionary<string, string>();
            foreach (string comboPair in ComboBoxValues.Split(SessionState.LineSeparators, StringSplitOptions.RemoveEmptyEntries))
            {
                ComboBoxValuesDictionary.Add(comboPair.Split(':')[0], comboPair.Split(':')[1]);
            }
            // Each call builds a new dictionary and a new default view, and then adds an ascending
            // sort description to that view.
            CollectionView = CollectionViewSource.GetDefaultView(ComboBoxValuesDictionary);
            CollectionView.SortDescriptions.Add(new SortDescription(nameof(Value), ListSortDirection.Ascending));
        }

        [JsonIgnore()]
        public ICollectionView CollectionView
        {
            get
            {
                return _collectionView;
            }
            private set
            {
                _collectionView = value;
            }
        }

        [JsonIgnore()]
        public Dictionary<string, string> ComboBoxValuesDictionary
        {
            get
            {
                // Built only on first access, so later changes to ComboBoxValues take effect only
                // after BuildComboBoxDictionary is called again.
                if (_comboBoxValuesDictionary == null)
                {
                    BuildComboBoxDictionary();
                }
                return _comboBoxValuesDictionary;
            }
        }

        public override void Commit()
        {
            // A focused or read-only entry is never refreshed from memory.
            if (this.IsFocused || this.ReadOnly)
                return;

            if (string.IsNullOrEmpty(Address))
                return;

            // The address text is parsed as hexadecimal and the current memory content is read
            // back as text for the configured kind.
            string newValue = ProcessMemory.ReadValue(Type, ProcessAnalyzer.ParseHexAddress(Address), 16);

            if (newValue.Equals(_value))
                return;

            // Assigns the field directly, not through Value, so a refresh never triggers a memory
            // write.
            _value = newValue;
            // The notification is queued on the application dispatcher instead of being raised
            // inline, so bindings see the new text once that queued call runs.
            Application.Current.Dispatcher?.BeginInvoke(() => OnPropertyChanged(nameof(Value)));
        }

        [JsonIgnore()]
        public override object ObjectValue
        { get { return Value; } }

        [JsonPropertyName(",;,.;.;,;..;.;,.,,.;..;,;;;;,,")]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // An unchanged value skips both the memory write and the notification.
                if (value == _value)
                    return;

                // The writer is only called when an address is set and the entry is not read-only;
                // the local value and notification still update either way.
                if (!string.IsNullOrEmpty(Address) && !ReadOnly)
                {
                    ProcessMemory.WriteValue(Type, ProcessAnalyzer.ParseHexAddress(Address), string.Empty, value, ProcessMemory.OperationMode.None);
                }

                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
