/*
 * Holds one card record built from a server dictionary: Initialize copies scalar fields, casts ids
 * to enums, and converts nested entries into an asset code map, two skill entities and a comment
 * map. The other members read only what Initialize stored, so it must run first. FullName combines
 * title and name, and Comment picks a normal or evolved line from the comment map. The asset code
 * properties and methods look codes up by key in AssetCodeMap, and GetLazyAssetCodes also drops
 * codes already covered by an eager key set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class Card : IEntity
{
    /// <summary>
    /// Dictionary keys as sent in the card payload; CommentNormal and CommentEvolution are keys
    /// inside the nested comment map, not in the top-level record.
    /// </summary>
    private static class ValueKey
    {
        public static readonly string ID             = "id";
        public static readonly string Title          = "title";
        public static readonly string Name           = "name";
        public static readonly string Description    = "description";
        public static readonly string CharacterId    = "character_id";
        public static readonly string RareTypeId     = "rare_type_id";
        public static readonly string IdolTypeId     = "idol_type_id";
        public static readonly string YearTypeId     = "year_type_id";
        public static readonly string Vocal          = "vocal";
        public static readonly string Dance          = "dance";
        public static readonly string Perf           = "perf";
        public static readonly string OrderNum       = "order_num";
        public static readonly string CommentMap     = "comment_map";
        public static readonly string CommentNormal  = "n";
        public static readonly string CommentEvolution = "e";
        public static readonly string NewFlag        = "new_flag";
        public static readonly string CardIndex      = "card_index";
        public static readonly string CardsCount     = "cards_count";
        public static readonly string Signed         = "signed";
        public static readonly string Evolution      = "evolution";
        public static readonly string InAlbum        = "in_album";
        public static readonly string LessonSkill    = "lesson_skill";
        public static readonly string DrefesSkill    = "drefes_skill";
        public static readonly string AssetCodeMap   = "asset_code_map";
    }

    /// <summary>
    /// Keys into AssetCodeMap; public so callers can pass them to GetAssetCodes and
    /// GetLazyAssetCodes.
    /// </summary>
    public class AssetCodeKey
    {
        public static readonly string MiniCharacter = "sd";
        public static readonly string TransparentFull = "full";
        public static readonly string Happening = "happening";
        public static readonly string CardListTexture = "list";
        public static readonly string CardDetailTexture = "detail";
        public static readonly string Icon = "icon";
    }

    public enum RareType
    {
        N   = 1,
        HN  = 2,
        R   = 3,
        SR  = 4,
        UR  = 5,
        MR  = 6,

        /// <summary>
        /// Equals 1,000,000, far from the 1 to 6 rarity ladder, so it compares above every other
        /// rarity.
        /// </summary>
        GREETING = (int)1e6
    }

    public int             ID;
    public string          Title;
    public string          Name;
    public string          Description;
    public int             CharacterId;
    /// <summary>
    /// Only Initialize sets this; the cast from the raw int is unchecked, so an unknown id is
    /// stored as an unnamed value.
    /// </summary>
    public RareType        RareTypeId { get; private set; }
    public IdolType        IdolType;
    public Character.YearType YearType;
    public int             Vocal;
    public int             Dance;
    public int             Perf;
    public int             OrderNum;
    /// <summary>
    /// Evolution and IsEvolution are both set from the same "evolution" entry; Comment reads
    /// Evolution, so changing only IsEvolution does not change the comment.
    /// </summary>
    public bool            Evolution;

    public bool            IsNew;
    public bool            IsSigned;
    public bool            IsEvolution;
    public bool            InAlbum;
    public int             CardIndex;
    public int             CardsCount;

    public LessonSkill     LessonSkill;
    public DrefesSkill     DrefesSkill;
    public AssetCodeMap    AssetCodeMap;

    /// <summary>
    /// Private and filled by Initialize; Comment reads it, selecting the "n" or "e" entry.
    /// </summary>
    private CommentMap commentMap;

    public string FullName
    {
        get
        {
            // A null or empty title gives the bare name; otherwise the title is bracketed in
            // front, e.g. Title "Beach" and Name "Star" give "[Beach]Star".
            if (string.IsNullOrEmpty(Title))
            {
                return this.Name;
            }
            else
            {
                return string.Format("[{0}]{1}", this.Title, this.Name);
            }
        }
    }

    public string Comment
    {
        get
        {
            // Returns null when the record had no comment map, before any key lookup.
            if (commentMap == null)
            {
                return null;
            }

            if (Evolution)
            {
                return this.commentMap.Get(ValueKey.CommentEvolution);
            }
            else
            {
                return this.commentMap.Get(ValueKey.CommentNormal);
            }
        }
    }

    public string MiniCharacterAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.MiniCharacter);
        }
    }

    public string TransparentFullAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.TransparentFull);
        }
    }

    public string IconAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Icon);
        }
    }

    public string HappeningAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Happening);
        }
    }

    public string CardListTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.CardListTexture);
        }
    }

    public string CardDetailTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.CardDetailTexture);
        }
    }

    /// <summary>
    /// Deferred: each key is looked up through the AssetCodeMap indexer only when the result is
    /// enumerated, and again on every enumeration.
    /// </summary>
    public IEnumerable<string> GetAssetCodes(IEnumerable<string> keys)
    {
        return keys.Select(key => AssetCodeMap[key]);
    }

    public IEnumerable<string> GetLazyAssetCodes(IEnumerable<string> lazyKeys, IEnumerable<string> eagerKeys = null)
    {
        // lazyCodes stays deferred, but the HashSet below reads all eager keys at once when this
        // method runs.
        var lazyCodes = lazyKeys.Select(key => AssetCodeMap[key]);

        if (eagerKeys != null)
        {
            // Exclusion compares codes, not keys, so a lazy key whose code equals any eager key's
            // code is dropped. For example, lazy {list, detail} and eager {detail} yield only the
            // list code. Repeated lazy codes are kept.
            var eagerCodes = new HashSet<string>(eagerKeys.Select(key => AssetCodeMap[key]));

            return lazyCodes.Where(code => !eagerCodes.Contains(code));
        }
        else
        {
            return lazyCodes;
        }
    }

    /// <summary>
    /// Reads every field from the flat payload with no validation; the enum casts accept any
    /// integer.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {
        this.ID                       = dictionary.Value<int>(ValueKey.ID);
        this.Title                    = dictionary.Value<string>(ValueKey.Title);
        this.Name                     = dictionary.Value<string>(ValueKey.Name);
        this.Description              = dictionary.Value<string>(ValueKey.Description);
        this.CharacterId              = dictionary.Value<int>(ValueKey.CharacterId);
        this.RareTypeId               = (RareType)dictionary.Value<int>(ValueKey.RareTypeId);
        this.IdolType                 = (IdolType)dictionary.Value<int>(ValueKey.IdolTypeId);
        this.YearType                 = (Character.YearType)dictionary.Value<int>(ValueKey.YearTypeId);
        this.Vocal                    = dictionary.Value<int>(ValueKey.Vocal);
        this.Dance                    = dictionary.Value<int>(ValueKey.Dance);
        this.Perf                     = dictionary.Value<int>(ValueKey.Perf);
        this.OrderNum                 = dictionary.Value<int>(ValueKey.OrderNum);
        this.IsNew                    = dictionary.Value<bool>(ValueKey.NewFlag);
        this.IsEvolution              = this.Evolution = dictionary.Value<bool>(ValueKey.Evolution);
        this.IsSigned                 = dictionary.Value<bool>(ValueKey.Signed);
        this.InAlbum                  = dictionary.Value<bool>(ValueKey.InAlbum);
        this.CardIndex                = dictionary.Value<int>(ValueKey.CardIndex);
        this.CardsCount               = dictionary.Value<int>(ValueKey.CardsCount);
        // Nested entries become entities here; the asset code and comment members read these
        // results.
        this.AssetCodeMap             = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.LessonSkill              = dictionary.ConvertToEntity<LessonSkill>(ValueKey.LessonSkill);
        this.DrefesSkill              = dictionary.ConvertToEntity<DrefesSkill>(ValueKey.DrefesSkill);
        this.commentMap               = dictionary.ConvertToEntity<CommentMap>(ValueKey.CommentMap);
    }
}
