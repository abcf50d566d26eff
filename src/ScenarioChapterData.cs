/// <summary>
/// Holds a campaign, act and chapter index and compares two instances by value through == and !=.
/// The same reference, including two nulls, counts as equal. A null on only one side counts as
/// unequal. Otherwise all three indices must match.
/// </summary>
public class ScenarioChapterData
{
    public int actIndex;
    public int chapterIndex;
    public int campaignIndex;

    public ScenarioChapterData()
    {

    }


    public static bool operator ==(ScenarioChapterData theOne, ScenarioChapterData theOther)
    {
        if(object.ReferenceEquals(theOne, theOther))
        {
            return true;
        }
        // The object casts keep these null checks from calling this operator again recursively.
        if (((object)theOne == null) || ((object)theOther == null))
        {
            return false;
        }

        bool isEqual = true;

        isEqual &= theOne.actIndex == theOther.actIndex;

        isEqual &= theOne.chapterIndex == theOther.chapterIndex;

        isEqual &= theOne.campaignIndex == theOther.campaignIndex;

        return isEqual;
    }

    public static bool operator !=(ScenarioChapterData theOne, ScenarioChapterData theOther)
    {
        if (object.ReferenceEquals(theOne, theOther))
        {
            return false;
        }
        if (((object)theOne == null) || ((object)theOther == null))
        {
            return true;
        }
        bool isUnequal = false;

        isUnequal |= theOne.actIndex != theOther.actIndex;
        isUnequal |= theOne.chapterIndex != theOther.chapterIndex;
        isUnequal |= theOne.campaignIndex != theOther.campaignIndex;
        return isUnequal;
    }

    /// <summary>
    /// Both overrides defer to object, so two distinct instances with equal indices are == but not
    /// Equals, and their hash codes follow the reference.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
