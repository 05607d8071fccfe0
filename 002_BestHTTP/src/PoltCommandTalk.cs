/*
 * Talk step that finishes when the panel says so: _tick is off, so no timer completes it, and the
 * talk panel receives StepComplete and Next to call itself.
 */
using DG.Tweening;

public class PoltCommandTalk : PoltCommand
{
    public PoltCommandTalk( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
        _tick = false;
    }

    public override void OnExecute()
    {
        base.OnExecute();

        PoltTalkArg a = new PoltTalkArg( _polt );
        RENMERIODebuger.LogWarning( "对话面板:" + a.Content );
        _ui.PoltTalkPanel.OpenPanel();
        _ui.PoltTalkPanel.Draw( a, StepComplete, Next );
    }
}
