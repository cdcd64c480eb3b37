namespace com.game
{
    /// <summary>
    /// A piece of text built up a part at a time (strings and characters added to it) and used
    /// wherever a string is.
    /// </summary>
    public struct StringPlus
    {
        private string value;

        public StringPlus(string value)
        {
            this.value = value;
        }

        public static implicit operator StringPlus(string value)
        {
            return new StringPlus(value);
        }

        public static implicit operator string(StringPlus value)
        {
            return value.value ?? string.Empty;
        }

        public static StringPlus operator +(StringPlus a, string b)
        {
            return new StringPlus((string)a + b);
        }

        public static StringPlus operator +(StringPlus a, char b)
        {
            return new StringPlus((string)a + b);
        }

        public override string ToString()
        {
            return this;
        }
    }
}
