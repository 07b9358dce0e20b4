/*
 * Declares a state with a short id and a name, and StateList as a bare list; the empty constructor
 * leaves both at defaults.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class State
    {
        public State()
        {
        }

        public short StateID { get; set; }
        public string StateName { get; set; }
    }

    public class StateList : List<State>
    {
    }
}
