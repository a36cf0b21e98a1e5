/*
 * Reads a card detail response into the user's card, its character and its growth totals, then
 * works out which asset codes to load later. The asset key sets are public settable properties, so
 * callers must assign them before AfterInitialize runs for them to take effect.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CardDetailResponse : ServerResponse
{
    public UserCard UserCard { get; private set; }
    public Character Character { get; private set; }
    public GrowthTotalPoint GrowthTotalPoints { get; private set; }

    public IEnumerable<string> LazyAssetCodeKeys { get; set; }
    public IEnumerable<string> EagerAssetCodeKeys { get; set; }

    class ValueKey
    {
        public static readonly string UserCard = "user_card";
        public static readonly string Character = "character";
        public static readonly string GrowthTotalPoints = "growth_total_points";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
        Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
        GrowthTotalPoints = dictionary.ConvertToEntity<GrowthTotalPoint>(ValueKey.GrowthTotalPoints);
        
        // With no lazy keys the result is an empty list. Otherwise the codes come from UserCard,
        // which is why UserCard is read first, and EagerAssetCodeKeys is passed on as it is, null
        // included.
        if (LazyAssetCodeKeys == null)
        {
            LazyAssetCodes = new List<string>();
        }
        else
        {
            LazyAssetCodes = UserCard.GetLazyAssetCodes(LazyAssetCodeKeys, EagerAssetCodeKeys);
        }
    }
}
