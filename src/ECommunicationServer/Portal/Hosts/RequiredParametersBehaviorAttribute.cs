using System;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// Refuses a call in which a parameter not marked <see cref="OptionalAttribute"/> is null, before
  /// the operation runs.
  /// </summary>
  [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
  public class RequiredParametersBehaviorAttribute : Attribute, IContractBehavior
  {
    public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
    {
      foreach (OperationDescription operation in contractDescription.Operations)
      {
        if (operation.SyncMethod == null)
          continue;

        var required = operation.SyncMethod.GetParameters()
          .Where(P => !P.IsOut && !P.IsDefined(typeof(OptionalAttribute), false))
          .ToArray();
        dispatchRuntime.Operations[operation.Name].ParameterInspectors.Add(new RequiredParametersInspector(required.Select(P => P.Position).ToArray(), required.Select(P => P.Name).ToArray()));
      }
    }

    public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
    {
    }

    class RequiredParametersInspector : IParameterInspector
    {
      readonly int[] _positions;
      readonly string[] _names;

      public RequiredParametersInspector(int[] positions, string[] names)
      {
        _positions = positions;
        _names = names;
      }

      public object BeforeCall(string operationName, object[] inputs)
      {
        for (int i = 0; i < _positions.Length; i++)
        {
          if (_positions[i] < inputs.Length && inputs[_positions[i]] == null)
            throw new ArgumentNullException(_names[i]);
        }
        return null;
      }

      public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
      {
      }
    }
  }
}
