/*
 * Holds a word's display name, sort name and date, and orders entries by clearName. The comparison
 * treats the two character literals named yo and yo2 specially; ToString returns name for display.
 */
using System;

namespace WordOfTheDay.Droid.Core
{
	public class NamesAndDate : IComparable<NamesAndDate>
	{
        public string name;
		public string clearName;
		public string date;

		public NamesAndDate(string name, string clearName, string date)
		{
            this.name = name;
			this.clearName = clearName;
			this.date = date;
		}

		public int CompareTo(NamesAndDate other)
		{
			// Walks the shared prefix and decides at the first differing character. The yo and yo2
			// branches run before the plain comparison, which reads the original array characters
			// rather than the lowered copies.
			char[] thisChars = clearName.ToCharArray();
			char[] otherChars = other.clearName.ToCharArray();
			int commonLength = thisChars.Length < otherChars.Length ? thisChars.Length : otherChars.Length;
			for (int i = 0; i < commonLength; i++)
			{
				char thisChar = thisChars[i];
				char otherChar = otherChars[i];
				if(thisChar != otherChar)
				{
					Char yo = '¨';
					Char yo2 = '¸';
					bool isYo = thisChar == yo || thisChar == yo2 ||
					            otherChar == yo || otherChar == yo2;
					if (isYo && thisChar == '¨' && otherChar == '¸')
					{
						return -1;
					}
					if (isYo && thisChar == '¸' && otherChar == '¨')
					{
						return 1;
					}
					thisChar = Char.ToLower(thisChar);
					otherChar = Char.ToLower(otherChar);
					if (thisChar == yo2)
					{
						if (otherChar < 230)
						{
							return 1;
						}
						else
						{
							return -1;
						}
					}
					if (otherChar == yo2)
					{
						if (thisChar < 230)
						{
							return -1;
						}
						else
						{
							return 1;
						}
					}
					if (thisChars[i] < otherChars[i])
					{
						return -1;
					}
					if (thisChars[i] > otherChars[i])
					{
						return 1;
					}
				}
			}
			// With an equal prefix the shorter name sorts first, so "abc" comes before "abcd", and
			// equal lengths compare as 0.
			if (thisChars.Length == otherChars.Length)
			{
				return 0;
			}
			if (thisChars.Length >= otherChars.Length)
			{
				return 1;
			}
			return -1;
		}

        public override string ToString()
        {
            return name;
        }
    }
}
