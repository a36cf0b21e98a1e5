/*
 * Parses an album card detail reply into the card and whether the user owns it. When
 * LazyAssetCodeKeys was set beforehand, it also collects the matching asset codes from that card.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// アルバムのカード詳細レスポンス
/// </summary>
public class AlbumCardDetailResponse : ServerResponse
{
    private class ValueKey {
        public static readonly string UserCard = "user_card";
        public static readonly string Owned = "owned";
    }
    /// <summary>
    /// 指定時に、その値が格納されているキーの値をレスポンスに保持します
    /// </summary>
    public IEnumerable<string> LazyAssetCodeKeys { get; set; }
    public UserCard UserCard { get; private set; }
    public bool Owned { get; private set; }

    /// <summary>
    /// constructor
    /// </summary>

    public AlbumCardDetailResponse() : 
        base()
    {
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
        Owned = dictionary.Value<bool>(ValueKey.Owned);
        var lazyAssetCodes = new List<string>();
        // Assign the keys before initialization; if they are left null, LazyAssetCodes is not set
        // here at all.
        if (LazyAssetCodeKeys != null)
        {
            foreach (var key in LazyAssetCodeKeys)
            {
                // Each key is looked up in the card's AssetCodeMap in key order. Example: keys "a"
                // and "b" give a two-item list holding their codes.
                lazyAssetCodes.Add(UserCard.AssetCodeMap[key]);
            }
            LazyAssetCodes = lazyAssetCodes;
        }
    }
}
