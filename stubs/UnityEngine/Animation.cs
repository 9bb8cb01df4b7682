// Stands in for Unity's Animator and Animation: no motion, only the state an Animator was told to
// play (shown by Host.Dump).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string State;

        public void Play(string stateName) => State = stateName;

        public void SetTrigger(string name)
        {
        }
    }

    public class Animation : Behaviour
    {
        public bool Play() => true;
    }
}
