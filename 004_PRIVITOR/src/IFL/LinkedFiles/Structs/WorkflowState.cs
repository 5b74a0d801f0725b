/*
 * Builds a serializable workflow state from a State object or from either of two state-transition
 * records. A State supplies only name, ID and selectable flag, so FromState and Transition stay
 * null. A transition record sets ID to its target state, FromState to its source state and
 * Transition to the transition's own ID. ParseCollection turns a States collection or a transition
 * array into a WorkflowState array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MFilesAPI;
using System.ComponentModel;
using BriviNor.Structs.MFilesAPIJSON;


namespace BriviNor.Structs
{
  [ Serializable ]
  public class WorkflowState
  {
    public string Name;

    public Int32 ID;

    [ DefaultValue( false ) ]
    public bool Selectable;

    public Int32 ? FromState;

    public Int32 ? Transition;

    public WorkflowState( State state )
    {
      this.Name = state.Name;
      this.ID = state.ID;
      this.Selectable = state.Selectable;
    }


    public WorkflowState( CMFStateTransitionBasic data )
    {
      this.Name = data.name;
      this.ID = data.toState;
      this.FromState = data.fromState;
      this.Selectable = data.selectable;
      this.Transition = data.id;
    }

    public WorkflowState( StateTransitionForClient stateTransition )
    {
      this.Name = stateTransition.Name;
      this.ID = stateTransition.ToState;
      this.FromState = stateTransition.FromState;
      this.Selectable = stateTransition.Selectable;
      this.Transition = stateTransition.ID;
    }

    public static WorkflowState[ ] ParseCollection(States states)
    {
      var lstStates =  new List<WorkflowState>();

      foreach (State state in states)
        lstStates.Add( new WorkflowState( state ) );

      return lstStates.ToArray();
    }

    public static WorkflowState[ ] ParseCollection(CMFStateTransitionBasic[ ] states)
    {
      // A null array gives an empty result instead of throwing.
      if ( states == null )
        return new WorkflowState[ 0 ];

      return states.Select( state => new WorkflowState( state ) ).ToArray();
    }
  }
}
