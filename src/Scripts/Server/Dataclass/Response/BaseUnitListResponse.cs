/*
 * Shared parsing for unit list replies. Subclasses inherit the reading of units, user cards and
 * the unit type, plus the collection of lazily loaded asset codes from every user card.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;
using System.Linq;

public abstract class BaseUnitListResponse : ServerResponse
{
	private class ValueKey {
		public static readonly string Units= "units";
		public static readonly string UserCards = "user_cards";
		public static readonly string TypeId = "type_id";
	}

	public List<Unit> Units { get; set; }
	public List<UserCard> UserCards { get; set; }
	public Unit.UnitType UnitType{ get; private set; }

    /// <summary>
    /// Defaults to the List asset code key, so subclasses collect list asset codes unless they
    /// replace this or set it to null before initialization.
    /// </summary>
    protected IEnumerable<string> lazyAssetCodeKeys = new []{ UserCard.AssetCodeKey.List };
    public IEnumerable<string> LazyAssetCodeKeys
    {
        get
        {
            return lazyAssetCodeKeys;
        }
        set
        {
            lazyAssetCodeKeys = value;
        }
    }

    protected BaseUnitListResponse() : base(){
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.Units = EntityExtensions.ConvertToEntityList<Unit>(dictionary, ValueKey.Units);
		this.UserCards = EntityExtensions.ConvertToEntityList<UserCard>(dictionary, ValueKey.UserCards);
		// The numeric type_id is cast straight to the UnitType enum.
		this.UnitType = (Unit.UnitType)dictionary.Value<int>(ValueKey.TypeId);
		if (LazyAssetCodeKeys != null)
		{
			// SelectMany is deferred, so the cards are walked when LazyAssetCodes is enumerated,
			// not here. The result reflects UserCards as it stands at that time.
			LazyAssetCodes = UserCards.SelectMany(userCard => userCard.GetLazyAssetCodes(LazyAssetCodeKeys));
		}
	}

}
