/*
 * Defines word records that serve both as RestSharp deserialization targets and as SQLite rows.
 * DeserializeAs maps the short JSON keys onto readable property names, and PrimaryKey makes Id the
 * table key. WordLocal has no JSON mapping and is only a SQLite row with its own Id key.
 */
using System;
using RestSharp.Deserializers;
using SQLite;

namespace Wotd.Shared
{
	public class BaseWord
	{
		/// <summary>
		/// Inherited by Word, so both the JSON "id" mapping and the primary key apply to every Word
		/// row.
		/// </summary>
		[PrimaryKey]
		[DeserializeAs(Name = "id")]
		public int Id { get; set; }
	}

	public class Word : BaseWord
	{
		[DeserializeAs(Name = "date")]
		public DateTime Date { get; set; }

		[DeserializeAs(Name = "n")]
		public string Name { get; set; }

		[DeserializeAs(Name = "cn")]
		public string ClearName { get; set; }

		[DeserializeAs(Name = "d")]
		public string Description { get; set; }

		[DeserializeAs(Name = "e")]
		public string Examples { get; set; }

		[DeserializeAs(Name = "l")]
		public int LikesCount { get; set; }

		[DeserializeAs(Name = "t")]
		public string Transcription { get; set; }

		[DeserializeAs(Name = "wc")]
		public int WordClass { get; set; }

		[DeserializeAs(Name = "vu")]
		public string VideoUrl { get; set; }

		[DeserializeAs(Name = "vpiu")]
		public string VideoPreviewImageUrl { get; set; }

		[DeserializeAs(Name = "vpt")]
		public int VideoPlaybackType { get; set; }

		[DeserializeAs(Name = "et")]
		public string Etymology { get; set; }

		[DeserializeAs(Name = "sy")]
		public string Synonyms { get; set; }
	}

	public class WordLocal
	{
		[PrimaryKey]
		public int Id { get; set; }

		public int VideoStatus { get; set; }

		public DateTime Date { get; set; }
	}
}
