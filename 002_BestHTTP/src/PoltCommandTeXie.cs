/*
 * Plays the TeXie named by arg1 through TeXieController, passing zero for both vector arguments.
 */
using UnityEngine;

public class PoltCommandTeXie : PoltCommand
{
    string texie = string.Empty;
    public PoltCommandTeXie(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        texie = polt.arg1;
    }

    public override void OnExecute()
    {
        base.OnExecute();
        TeXieController.UseTeXie(texie, Vector3.zero, Vector3.zero);
    }
}
