/*
 * Base for commands; its ICommand Excute does nothing.
 */
using UnityEngine;

public class CommandBase : ICommand
{
    public void Excute()
    {
    }
}
