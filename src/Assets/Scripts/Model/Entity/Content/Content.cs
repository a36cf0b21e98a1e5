/*
 * Describes one reward of any kind. Initialize reads the type, id and count, then a switch on the
 * type fills at most one typed property and sets a display Name. Entity kinds come from the nested
 * "content" entry, while point and coin kinds build Name from the count. A second constructor
 * builds an Item content from a UserItem with no dictionary.
 */
using GameKit;
using System.Collections;

public partial class Content : IEntity
{
    private class ValueKey
    {
        public static readonly string ContentTypeId = "content_type_id";
        public static readonly string ContentId = "content_id";
        public static readonly string ContentsCount = "contents_count";
        public static readonly string Content = "content";
        public static readonly string Name = "name";
    }

    public enum Type
    {
        //　1: コイン
        Coin = 1,
        //　2: カード
        Card = 2,
        //　3: アイテム
        Item = 3,
        //　4: プロデュースポイント
        ProducePoint = 4,
        //　5: ボイス
        Voice = 5,
        //　6: ぱねえの書
        Story = 6,
        //　7: 衣装
        Costume = 7,
        //　8: 背景／インテリア
        Background = 8,
        //　9: 宝石
        Jewel = 9,
        //　10: イベントポイント
        EventPoint = 10,
        //　11: Liveチケット
        ElectionTicket = 11,
        //　12: BGM
        Bgm = 12,
        //　13: 所持できるカードの上限数拡張チケット枚数
        ExtraMaxCardsCount = 13
    }

    public Type ContentType { get; set; }
    public int ContentId { get; private set; }
    public int ContentsCount { get; set; }

    public Card Card { get; set; }
    public Item Item { get; set; }
    public Voice Voice { get; set; }
    public Story Story { get; set; }
    public Costume Costume { get; set; }
    public Background Background { get; set; }
    public Jewel Jewel { get; set; }
    public Bgm Bgm { get; set; }

    public string Name { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        // A raw int cast, so a number outside 1 to 13 gives an unnamed Type that matches no case
        // below.
        ContentType = (Type)dictionary.Value<int>(ValueKey.ContentTypeId);
        ContentId = dictionary.Value<int>(ValueKey.ContentId);
        ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);

        // Each case fills only its own typed property and the others stay null, so check
        // ContentType before reading Card, Item and so on.
        switch (ContentType)
        {
            case Type.Card:
                Card = dictionary.ConvertToEntity<Card>(ValueKey.Content);
                // If ConvertToEntity returns null here, reading FullName throws
                // NullReferenceException.
                Name = Card.FullName;
                break;
            case Type.ProducePoint:
                // The count goes through TextUtil.NumberFormat before formatting, whereas the Coin
                // case below inserts the raw int.
                Name = string.Format(AppLocalization.Dictionary.PresentProducePointTitle, TextUtil.NumberFormat(ContentsCount));
                break;
            case Type.Coin:
                Name = string.Format(AppLocalization.Dictionary.PresentCoinTitle, ContentsCount);
                break;
            case Type.Item:
                Item = dictionary.ConvertToEntity<Item>(ValueKey.Content);
                Name = Item.Name;
                break;
            case Type.Voice:
                Voice = dictionary.ConvertToEntity<Voice>(ValueKey.Content);
                Name = Voice.Name;
                break;
            case Type.Story:
                Story = dictionary.ConvertToEntity<Story>(ValueKey.Content);
                Name = Story.Title;
                break;
            case Type.Costume:
                Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Content);
                Name = Costume.Name;
                break;
            case Type.Background:
                Background = dictionary.ConvertToEntity<Background>(ValueKey.Content);
                Name = Background.Name;
                break;
            case Type.Jewel:
                Jewel = dictionary.ConvertToEntity<Jewel>(ValueKey.Content);
                Name = Jewel.LocalizedName;
                break;
            case Type.EventPoint:
                Name = string.Format(AppLocalization.Dictionary.PresentEventPointTitle, TextUtil.NumberFormat(ContentsCount));
                break;
            case Type.ElectionTicket:
                // Only the name is taken from the nested dictionary; no entity is built and no
                // typed property is set.
                var contentDictionary = dictionary.Value<IDictionary>(ValueKey.Content);
                Name = contentDictionary.Value<string>(ValueKey.Name);
                break;
            case Type.Bgm:
                Bgm = dictionary.ConvertToEntity<Bgm>(ValueKey.Content);
                Name = Bgm.Name;
                break;
            // Sets nothing more, so Name keeps its earlier value, which is null on a new instance.
            case Type.ExtraMaxCardsCount:
                break;
        }
    }

    /// <summary>
    /// Declaring the UserItem constructor removes C#'s implicit parameterless one, so this keeps
    /// Content constructible with no arguments.
    /// </summary>
    public Content() { }
    /// <summary>
    /// Reads userItem.Item.Name, so userItem.Item must not be null.
    /// </summary>
    public Content(UserItem userItem)
    {
        ContentType = Type.Item;
        ContentId = userItem.ItemId;
        ContentsCount = userItem.ItemsCount;
        Name = userItem.Item.Name;
        Item = userItem.Item;
    }
}
