/// <summary>
/// A profile's MessageProcessor counters under the names the game objects compare with: players
/// by SecondCounter, player-staff by FourthCounter, the finances flag in FifthCounter. Key is the
/// person key the view was asked for.
/// </summary>
internal sealed class ProcessorView
{
    private readonly MessageProcessor processor;
    private readonly int key;

    internal ProcessorView(MessageProcessor processor, int key)
    {
        this.processor = processor;
        this.key = key;
    }

    public int PlayerMarker { get { return processor.SecondCounter; } }
    public int PlayerTypeId { get { return processor.SecondCounter; } }
    public int FMPlayerID { get { return processor.SecondCounter; } }
    public int Link { get { return processor.SecondCounter; } }
    public int StaffTypeId { get { return processor.FourthCounter; } }
    public int team_id { get { return processor.FourthCounter; } }
    public int StaffMarker { get { return key; } }
    public int codigoDoJogador { get { return key; } }
    public int MinPossibleValue { get { return processor.FifthCounter; } }
    public int m_ReadMode
    {
        get { return processor.FifthCounter; }
        set { processor.FifthCounter = value; }
    }
    public bool IsDesktop()
    {
        return true;
    }
}
