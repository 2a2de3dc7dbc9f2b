/*
 * Serializable named state with delegate slots for update, fixed update, begin, end and a generic
 * callback. Its name and id are fixed at construction, and the one-argument constructor leaves the
 * id at 0.
 */
using UnityEngine;

[System.Serializable]
public class State
{
    public delegate void StateDelegate(object obj);
    public delegate bool StateEnded(State newstate);
    public delegate void StateBegin();
    public delegate void StateUpdate();

    public StateUpdate Update;
    public StateUpdate FixedUpdate;
    public StateBegin OnStateBegin;
    public StateEnded OnStateEnded;
    public StateDelegate OnStateDelegate;
    string name;

    int stateId;

    public State(string name)
    {
        this.name = name;
    }

    public State(string name, int id)
    {
        this.name = name;
        this.stateId = id;
    }

    public string Name
    {
        get { return name; }
    }

    public int StateId
    {
        get
        {
            return stateId;
        }
    }
}
