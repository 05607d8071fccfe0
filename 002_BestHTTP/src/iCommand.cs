/*
 * A command with a single Excute method that runs it.
 */
using UnityEngine;

public interface ICommand
{
    void Excute();
}
