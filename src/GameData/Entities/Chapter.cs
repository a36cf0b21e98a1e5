/*
 * Extends the base chapter record with enum and asset code accessors and two sort orders. The
 * Comparison methods match the shape of a Comparison<Chapter> delegate for List.Sort, and each
 * chains a primary key with OrderNum as the tie-breaker.
 */
using System;
using GameKit;

public class Chapter : ChapterBase
{
    private class AssetCodeKey
    {
        public static readonly string Banner = "banner";
        public static readonly string Background = "background";
        public static readonly string Logo = "logo";
        public static readonly string Title = "title";
    }

    public enum TermType
    {
        First = 1,
        Second = 2,
    }

    public static class Comparison
    {
        /// <summary>
        /// The arguments are swapped for BeganAt so later chapters come first. Chapters that start
        /// together fall back to ascending OrderNum, e.g. equal BeganAt with OrderNum 2 and 5 puts
        /// 2 first.
        /// </summary>
        static public int CompareByBeganAtDescOrderNumAsc(Chapter chapter1, Chapter chapter2)
        {
            var result = CompareByBeganAt(chapter2, chapter1);
            if (result == 0)
            {
                result = CompareByOrderNum(chapter1, chapter2);
            }
            return result;
        }

        /// <summary>
        /// Both keys ascend: lower TimescaleOrderNum first, then lower OrderNum among ties.
        /// </summary>
        static public int CompareByTimescaleOrderNumAscOrderNumAsc(Chapter chapter1, Chapter chapter2)
        {
            var result = CompareByTimescaleOrderNum(chapter1, chapter2);
            if (result == 0)
            {
                result = CompareByOrderNum(chapter1, chapter2);
            }
            return result;
        }

        static private int CompareByBeganAt(Chapter chapter1, Chapter chapter2)
        {
            return chapter1.BeganAt.CompareTo(chapter2.BeganAt);
        }

        static private int CompareByTimescaleOrderNum(Chapter chapter1, Chapter chapter2)
        {
            // The sign of the difference is the result; e.g. 3 minus 7 gives -4, so the first
            // chapter sorts earlier.
            return chapter1.TimescaleOrderNum - chapter2.TimescaleOrderNum;
        }

        static private int CompareByOrderNum(Chapter chapter1, Chapter chapter2)
        {
            return chapter1.OrderNum - chapter2.OrderNum;
        }
    }

    public Story.StoryType StoryType { get { return (Story.StoryType)StoryTypeId; } }

    public string BackgroundTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Background);
        }
    }

    public string BannerTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Banner);
        }
    }

    public string TitleTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Title); } }

    public string LogoTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Logo);
        }
    }
}
