/*
 * Enumerates the display states a board element can take, from Normal to Hidden.
 */
namespace Game.Board
{
    public enum VisualState
    {
        Normal, Selected, PossibleRouteDestination, PossibleToBuy, BySpeed, 
        HighlightedBySpeed, HighlightedForRouteDestination, HighlightedForBuy,
        Hidden
    }

}
