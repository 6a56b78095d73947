namespace App
{
    /// <summary>
    /// A whole number kept with the other value editors; it is tied to no memory address, so
    /// Commit has nothing to read.
    /// </summary>
    public sealed class NumericField : ValueEditor
    {
        private long value;

        public long Value
        {
            get
            {
                return value;
            }
            set
            {
                if (value == this.value)
                    return;
                this.value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override object ObjectValue => Value;

        public override void Commit()
        {
        }
    }
}
