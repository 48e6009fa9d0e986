/// <summary>
/// Holds a cup's set count and level, plus two Team slots that the constructor leaves null.
/// </summary>
public class GameConfig
{
    public GameConfig(byte _qtdSet, byte _nivel) 
    {
        this.QtdSet = _qtdSet;
        this.Nivel = _nivel;
    }

    #region Propriedades
    public Team TimeA { get; set; }
    public Team TimeB { get; set; }
    public byte QtdSet { get; set; }
    public byte Nivel { get; set; }
    #endregion
}
