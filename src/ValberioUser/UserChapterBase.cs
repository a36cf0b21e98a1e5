/*
 * Holds whether one user has read one chapter. Initialize reads the user id, the chapter id and
 * the Readed flag by their ValueKey strings, then calls AfterInitialize with the same dictionary.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserChapterBase : IEntity {

    protected class ValueKey {
        public static readonly string UserId               = "user_id";
        public static readonly string ChapterId            = "chapter_id";
        /// <summary>
        /// The key is spelled "readed" to match the dictionary entry, and changing its spelling
        /// would stop the flag from being read.
        /// </summary>
        public static readonly string Readed               = "readed";
    }

    public string     UserId               { get; set; }
    public int        ChapterId            { get; set; }
    public bool       Readed               { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                = dictionary.Value<System.String>(ValueKey.UserId);
        ChapterId             = dictionary.Value<System.Int32>(ValueKey.ChapterId);
        Readed                = dictionary.Value<System.Boolean>(ValueKey.Readed);

        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
