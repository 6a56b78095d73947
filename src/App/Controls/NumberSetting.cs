/*
 * Observable numeric setting with a description, a range and a value, serialized with
 * System.Text.Json under fixed property names. Each setter skips equal values and only notifies on
 * a real change. Fields marked JsonIgnore are runtime-only and plain, with no notification. Text
 * input is checked by Validate: parse errors first, then the maximum, then the minimum. The
 * defaults give a range of 0 to 16 with a value of 2.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

namespace App.Controls
{
    public sealed partial class NumberSetting : ValueEditor
    {
        public int Rank = 3;

        private string? guid = null;

        [JsonPropertyName(",;.,;;;;;,,;.;.,.;,,,;;,,;.,,;")]
        public string Guid
        {
            // The id is created lazily on the first read when unset or empty. This does not
            // notify, and the id stays stable afterwards.
            get
            {
                if (string.IsNullOrEmpty(guid))
                    guid = System.Guid.NewGuid().ToString();
                return guid;
            }
            set
            {
                if (value == guid) return;
                guid = value;
                OnPropertyChanged(ResourceStringTable.GetString(1685471612));
            }
        }

        private bool isFocused;

        [JsonIgnore]
        public bool IsFocused { get => isFocused; set => isFocused = value; }

        private string description = ResourceStringTable.GetString(1685365189);

        [JsonPropertyName(".;,..,.,.,;.,,.;.;..;;.;.,,,,,")]
        public string Description
        {
            get => description;
            set
            {
                if (value == description) return;
                description = value;
                OnPropertyChanged(ResourceStringTable.GetString(1685378704));
            }
        }

        private float minimum;

        [JsonPropertyName(",.;,.;,;;;;,....,.,;.,,,;,;..;")]
        public float Minimum
        {
            get => minimum;
            set
            {
                if (value == minimum) return;
                minimum = value;
                OnPropertyChanged(ResourceStringTable.GetString(1685445822));
            }
        }

        /// <summary>
        /// The setter does not clamp against Minimum or Maximum. Range checks only happen in
        /// Validate.
        /// </summary>
        private float currentValue = 2;

        [JsonPropertyName(";...,;,.;;.;,;,;,;;;.,,,;.;;;;")]
        public float Value
        {
            get => currentValue;
            set
            {
                if (value == currentValue) return;
                currentValue = value;
                OnPropertyChanged(ResourceStringTable.GetString(1685329298));
            }
        }

        private float maximum = 16;

        [JsonPropertyName(";,.;,,,,.;,,,,;;,,...,.,,,..;;")]
        public float Maximum
        {
            get => maximum;
            set
            {
                if (value == maximum) return;
                maximum = value;
                OnPropertyChanged(ResourceStringTable.GetString(1685448179));
            }
        }
        
        public override void Commit() {
        }

        private string? address;
        [JsonIgnore]
        public string? Address { get => address; set => address = value; }

        private bool isReadOnly;
        [JsonIgnore]
        public bool ReadOnly { get => isReadOnly; set => isReadOnly = value; }

        [JsonIgnore]
        public override object? ObjectValue => Value;
        
        [JsonIgnore]
        public RelayCommand ChangeValueCommand => new RelayCommand(ChangeValue, null);
        
        /// <summary>
        /// Returns null when the text is acceptable, otherwise a message. A parser error wins. With
        /// Maximum 16, "20" gives the maximum message ending in 16.
        /// </summary>
        private string? Validate(string v) {
            var n = NumberParser.Parse(v, out string? y);
            if (y is null && n > Maximum)
                y = $"{ResourceStringTable.GetString(1685471969)}{Maximum}";
            // Only reached if the maximum check passed. With Minimum 0, "-1" gives the minimum
            // message ending in 0.
            if (y is null && n < Minimum)
                y = $"{ResourceStringTable.GetString(1685471771)}{Minimum}";
            return y;
        }
    }
}
