/*
 * Describes one scripted step as a set of callbacks: a start condition, an action run at start, an
 * action repeated while running, an end condition and a final action. The static Do, WaitFor and
 * Repeat methods begin a step. The instance methods ThenDo, ThenRepeat, Until and Finally fill in
 * further parts and return the same object, so the calls chain. Overloads that take a value wrap
 * it in a parameterless closure, capturing it when the step is built. This class only stores the
 * callbacks and the started flag; it never runs them.
 */
using UnityEngine;
using System;

public class ScriptEvent {
    /// <summary>
    /// Any callback that is not set stays null.
    /// </summary>
    public Func<bool> StartCondition, EndCondition;
    public Action StartAction, RunAction, EndAction;
    public bool started;
    
    static public ScriptEvent WaitFor (Func<bool> startCondition) {
        return new ScriptEvent { StartCondition = startCondition };
    }
    
    /// <summary>
    /// Each ThenDo or Finally call replaces the earlier action rather than adding to it.
    /// </summary>
    public ScriptEvent ThenDo (Action startAction) {
        StartAction = startAction;
        return this;
    }
    
    public ScriptEvent ThenDo (Action<string> startAction, string value) {
        StartAction = () => startAction(value);
        return this;
    }
    
    public ScriptEvent ThenDo<T> (Action<T> startAction, T value) {
        StartAction = () => startAction(value);
        return this;
    }

    static public ScriptEvent Do (Action startAction) {
        return new ScriptEvent { StartAction = startAction };
    }
    
    static public ScriptEvent Do (Action<string> startAction, string value) {
        return new ScriptEvent { StartAction = () => startAction(value) };
    }

    static public ScriptEvent Do<T> (Action<T> startAction, T value) {
        return new ScriptEvent { StartAction = () => startAction(value) };
    }

    public ScriptEvent ThenRepeat (Action runAction) {
        RunAction = runAction;
        return this;
    }

    static public ScriptEvent Repeat (Action runAction) {
        return new ScriptEvent { RunAction = runAction };
    }

    public ScriptEvent Until (Func<bool> endCondition) {
        EndCondition = endCondition;
        return this;
    }

    public ScriptEvent Finally (Action endAction) {
        EndAction = endAction;
        return this;
    }
    
    public ScriptEvent Finally (Action<string> endAction, string value) {
        EndAction = () => endAction(value);
        return this;
    }
    
    public ScriptEvent Finally<T> (Action<T> endAction, T value) {
        EndAction = () => endAction(value);
        return this;
    }
}
