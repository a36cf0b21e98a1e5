/*
 * Maps one post record from an IDictionary of snake_case keys onto six scalar properties with
 * Value<T>. It then calls the empty virtual AfterInitialize hook last, so a subclass override sees
 * every property set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class PostBase : IEntity
{
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string TopicId = "topic_id";
        public static readonly string UserId = "user_id";
        public static readonly string PostText = "post_text";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    public int TopicId { get; set; }
    /// <summary>
    /// UserId is read as a string while Id and TopicId are ints, so user identifiers keep their
    /// text form.
    /// </summary>
    public string UserId { get; set; }
    public string PostText { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.TopicId = dictionary.Value<int>(ValueKey.TopicId);
        this.UserId = dictionary.Value<string>(ValueKey.UserId);
        this.PostText = dictionary.Value<string>(ValueKey.PostText);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // This hook runs after all fields are copied.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
