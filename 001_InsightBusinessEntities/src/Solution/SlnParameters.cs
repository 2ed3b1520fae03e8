/*
 * Declares an empty class with no members, so its instances carry no data.
 */
namespace Insight.BusinessEntities.Solution
{
    public class SlnParameters
    {
    }
}
