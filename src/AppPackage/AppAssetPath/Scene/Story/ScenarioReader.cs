/*
 * Keeps a cursor over a list of paragraphs, moving forward and back through it. The index starts
 * at -1 (before the first paragraph) and can reach Count (past the last). GetCurrentParagraph
 * returns null at both of those positions, so Move methods report the end by returning null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シナリオ (段落の並び) を読み進める位置を持つ
/// 最初は段落の手前にいて、MoveNextParagraph で最初の段落に進む
/// </summary>
public class ScenarioReader : MonoBehaviour
{
    private List<Paragraph> paragraphs = new List<Paragraph>();

    /// <summary>
    /// Ranges from -1 to paragraphs.Count. With 3 paragraphs it steps -1, 0, 1, 2, 3, and at 3 the
    /// current paragraph is null.
    /// </summary>
    private int currentIndex = -1;

    public void Initialize(List<Paragraph> paragraphs)
    {
        // A null list is treated as empty, so the Count checks below never throw.
        this.paragraphs = paragraphs ?? new List<Paragraph>();
        currentIndex = -1;
    }

    public bool HasNext()
    {
        return currentIndex + 1 < paragraphs.Count;
    }

    public bool HasPrevious()
    {
        return currentIndex > 0;
    }

    /// <summary>
    /// 今の段落 (まだ読み始めていない・読み終えた時は null)
    /// </summary>
    public Paragraph GetCurrentParagraph()
    {
        if (currentIndex < 0 || currentIndex >= paragraphs.Count)
        {
            return null;
        }
        return paragraphs[currentIndex];
    }

    /// <summary>
    /// 次の段落に進む。最後の段落の先は null (読み終わり)
    /// </summary>
    public Paragraph MoveNextParagraph()
    {
        // The index stops at Count, so further calls past the end keep returning null instead of
        // growing without bound.
        if (currentIndex < paragraphs.Count)
        {
            currentIndex++;
        }
        return GetCurrentParagraph();
    }

    /// <summary>
    /// 前の段落に戻る。最初の段落より前には戻らず null
    /// </summary>
    public Paragraph MovePreviousParagraph()
    {
        // From the past-the-end index Count, this still steps back to the last paragraph.
        if (!HasPrevious())
        {
            return null;
        }
        currentIndex--;
        return GetCurrentParagraph();
    }

    /// <summary>
    /// 最初から今の段落までの段落 (今の段落を含む)
    /// </summary>
    public List<Paragraph> GetAllPreviousParagraphs()
    {
        // The Min clamps the past-the-end index. With 3 paragraphs at index 3 the count is 3, not
        // 4, and at index -1 the count is 0.
        var count = Mathf.Min(currentIndex + 1, paragraphs.Count);
        if (count <= 0)
        {
            return new List<Paragraph>();
        }
        return paragraphs.GetRange(0, count);
    }
}
