/*
 * Holds challenge words, each pairing an integer Id with a Name.
 */
using System.Collections.Generic;

namespace Wotd.Shared
{
    public class ChallengeConfig
    {
        public List<ChallengeWordModel> Words { get; set; }
    }

    public class ChallengeWordModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
