/*
 * Official site article read from a dictionary: Initialize fills the id, title, body, publish
 * time, tag text and base URL, then calls the AfterInitialize hook for subclasses.
 */
using System;
using System.Collections;
using GameKit;

public class OfficialSiteInfo : IEntity {
    #region Property
    /// <summary>
    /// All properties have public setters, so values can be replaced after Initialize.
    /// </summary>
    public int Id { get; set; }
    public string Title { get; set; }
    public string Body { get; set; }
    public DateTime PublishedAt { get; set; }
    public string TagText { get; set; }
    public string BaseUrl { get; set; }
    #endregion

    #region Implement IEntity.
    public void Initialize(IDictionary dictionary) {
        this.Id          = dictionary.Value<int>(ValueKey.Id);
        this.Title       = dictionary.Value<string>(ValueKey.Title);
        this.Body        = dictionary.Value<string>(ValueKey.Body);
        this.PublishedAt = dictionary.Value<DateTime>(ValueKey.PublishedAt);
        this.TagText     = dictionary.Value<string>(ValueKey.TagText);
        this.BaseUrl     = dictionary.Value<string>(ValueKey.BaseUrl);
        // Called after every property is set, so an override can use them.
        this.AfterInitialize(dictionary);
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Does nothing here; override it to read extra keys.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Protected so subclass hooks can reuse these key constants.
    /// </summary>
    protected class ValueKey {
        public static readonly string Id = "id";
        public static readonly string Title = "title";
        public static readonly string Body = "body";
        public static readonly string PublishedAt = "published_at";
        public static readonly string TagText = "tag_text";
        public static readonly string BaseUrl = "base_url";
    }
    #endregion
}
