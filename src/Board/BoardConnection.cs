namespace Game.Board
{
    /// <summary>
    /// The drawing of a connection.
    /// </summary>
    public abstract class BoardConnection : BoardElement
    {
    }
}
