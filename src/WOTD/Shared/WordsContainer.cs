/*
 * Holds a list of Word items together with a Hash string.
 */
using System.Collections.Generic;

namespace Wotd.Shared;

public class WordsContainer
{
    public List<Word> Words { get; set; }
    public string Hash { get; set; }
}
