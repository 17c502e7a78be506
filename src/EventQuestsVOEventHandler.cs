/// <summary>
/// Plays the UPSELL_COLLECTION_2 voiceover in response to the FTUX_ThemedEventButtonFired game
/// event, which it is registered for between Awake and OnDestroy.
/// </summary>
public class EventQuestsVOEventHandler : VoiceoverEventHandler
{
    protected override void Awake()
    {
        base.Awake();

        GameEvents.Register(GameEvent.FTUX_ThemedEventButtonFired, this);
    }
    protected void OnDestroy()
    {
        GameEvents.Unregister(GameEvent.FTUX_ThemedEventButtonFired, this);
    }

    private void FTUX_ThemedEventButtonFired(object sender, params object[] args)
    {
        PlayVO(GetVoiceoverResource("UPSELL_COLLECTION_2"));
    }

}
