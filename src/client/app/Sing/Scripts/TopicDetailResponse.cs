/*
 * Parses a topic detail payload into the topic, its posts, a list of users, the quest leader
 * cards, the post pagination and the maximum sequence number. Each value is read under its
 * ValueKey name, and the pagination comes from "post_pagination" rather than a plain "pagination"
 * key.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class TopicDetailResponse:ServerResponse 
{
	public Topic Topic { get; private set; }
	public List<Post> Posts { get; private set; }
	public List<User> Users { get; private set; }
	public List<Card> QuestLeaderCards { get; private set; }
	public Pagination Pagination { get; private set; }
	public int MaxSeqNum { get; private set; }
	
	protected override void AfterInitialize (IDictionary dictionary)
	{
		Topic = dictionary.ConvertToEntity<Topic>(ValueKey.Topic);
		Posts = dictionary.ConvertToEntityList<Post>(ValueKey.Posts);
		Users = dictionary.ConvertToEntityList<User>(ValueKey.Users);
		QuestLeaderCards = dictionary.ConvertToEntityList<Card>(ValueKey.QuestLeaderCards);
		Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.PostPagination);
		MaxSeqNum = dictionary.Value<int>(ValueKey.MaxSeqNum);
	}

	class ValueKey
	{
		public static readonly string Topic = "topic";
		public static readonly string Posts = "posts";
		public static readonly string Users = "users";
		public static readonly string QuestLeaderCards = "quest_leader_cards";
		public static readonly string PostPagination = "post_pagination";
		public static readonly string MaxSeqNum = "max_seq_num";
	}
}
