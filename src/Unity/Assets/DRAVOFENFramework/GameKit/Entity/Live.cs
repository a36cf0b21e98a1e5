/*
 * Live entity extending LiveBase with display helpers: a one-line name, typed enum views of id
 * fields, comment texts picked from CommentsMap by key, and asset codes from AssetCodeMap.
 * AfterInitialize adds a nested Card and the live type from the same dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class Live : LiveBase
{
    #region Property 
    /// <summary>
    /// Removes only "\n", so "Summer\nLive" becomes "SummerLive"; any "\r" characters are kept.
    /// </summary>
    public string NameOneLine { get { return this.Name.Replace("\n", string.Empty); } }
    public Card Card { get; set; }
    public IdolType IdolType { get { return (IdolType)IdolTypeId; } }
    public LiveType LiveTypeValue { get; set; }
    /// <summary>
    /// Each comment getter checks the key first and returns an empty string, not null, when the
    /// entry is absent.
    /// </summary>
    public string RequestComment {
        get {
            if (this.CommentsMap.ContainsKey(CommentKey.Request))
            {
                return this.CommentsMap[CommentKey.Request];
            }
            return string.Empty;
        }
    }
    public string SuccessComment
    {
        get {
            if (this.CommentsMap.ContainsKey(CommentKey.Success))
            {
                return this.CommentsMap[CommentKey.Success];
            }
            return string.Empty;
        }
    }
    public string FailureComment
    {
        get {
            if (this.CommentsMap.ContainsKey(CommentKey.Failure))
            {
                return this.CommentsMap[CommentKey.Failure];
            }
            return string.Empty;
        }
    }
    public string LiveListTextureAssetCode{get{return this.AssetCodeMap.AssetCode(AssetCodeKey.LiveListTexture);}}
    public string BackgroundAssetCode{get{return this.AssetCodeMap.AssetCode(AssetCodeKey.Background);}}
    #endregion

    #region Override IEntity
    override protected void AfterInitialize(IDictionary dictionary)
    {
        this.Card = dictionary.ConvertToEntity<Card>(ValueKey.Card);
        // Cast without a range check, so a type_id such as 4 yields an unnamed LiveType value.
        LiveTypeValue = (LiveType)dictionary.Value<int>(ValueKey.TypeId);
    }
    #endregion

    #region Inner classes
    public enum LiveType
    {
        Normal = 1,
        Large = 2,
        Emergency = 3
    }

    class ValueKey
    {
        public static readonly string Card = "card";
        public static readonly string TypeId = "type_id";
    }

    class AssetCodeKey
    {
        /// <summary>
        /// The list texture is stored under the key "list".
        /// </summary>
        public static readonly string LiveListTexture = "list";
        public static readonly string Background = "background";
    }

    class CommentKey
    {
        public static readonly string Request = "request";
        public static readonly string Success = "success";
        public static readonly string Failure = "failure";
    }
    #endregion
}
