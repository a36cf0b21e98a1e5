/*
 * Parses the topic list and its pagination, read from "topic_pagination".
 */
using System.Collections;
using System.Collections.Generic;

public class TopicListResponse:ServerResponse 
{
	public List<Topic> Topics { get; private set; }

	public Pagination Pagination { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Topics = dictionary.ConvertToEntityList<Topic>(ValueKey.TopicsKey);
		Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.TopicPagination);
		// A missing pagination becomes a default Pagination, so callers can read it without a null
		// check.
		if (Pagination == null) {
			Pagination = new Pagination ();
		}
	}
	
	class ValueKey
	{
		public static readonly string TopicsKey = "topics";
		public static readonly string TopicPagination = "topic_pagination";
	}
}
