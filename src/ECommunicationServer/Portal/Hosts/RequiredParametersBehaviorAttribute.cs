/*
 * Adds a null check to WCF dispatch. As a contract behavior it visits every operation; as an
 * operation behavior it wraps that operation's invoker in RequiredParametersInvoker. The wrapper
 * throws ArgumentNullException for the first required input that is null and otherwise hands the
 * call to the wrapped invoker. InvokeBegin and InvokeEnd pass straight through without the check.
 */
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
  public class RequiredParametersBehaviorAttribute : Attribute, IContractBehavior, IOperationBehavior
  {
    public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    /// <summary>
    /// The operations get their invokers from their own behaviors, so the check is added as the last
    /// of them.
    /// </summary>
    public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
    {
      foreach (OperationDescription operation in contractDescription.Operations)
      {
        // An operation that already has an invoker is wrapped at once. Otherwise the attribute
        // registers itself among the operation's behaviors, so WCF applies the operation overload
        // later. The Contains test stops it from being added twice.
        if (dispatchRuntime.Operations[operation.Name].Invoker != null)
          ApplyDispatchBehavior(operation, dispatchRuntime.Operations[operation.Name]);
        else if (!operation.Behaviors.Contains(GetType()))
          operation.Behaviors.Add(this);
      }
    }

    public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
    {
    }

    public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
    {
    }

    public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
    {
      // Out parameters take no input and are skipped. Position serves below as the index into the
      // inputs array: for Execute(string a, [Optional] string b, string c), positions 0 and 2 are
      // checked.
      var required = operationDescription.SyncMethod.GetParameters()
        .Where(P => !P.IsOut && !P.IsDefined(typeof(OptionalAttribute), false))
        .ToArray();
      dispatchOperation.Invoker = new RequiredParametersInvoker(dispatchOperation.Invoker, required.Select(P => P.Position).ToArray(), required.Select(P => P.Name).ToArray());
    }

    public void Validate(OperationDescription operationDescription)
    {
    }

    class RequiredParametersInvoker : IOperationInvoker
    {
      readonly IOperationInvoker _inner;
      readonly int[] _positions;
      readonly string[] _names;

      public RequiredParametersInvoker(IOperationInvoker inner, int[] positions, string[] names)
      {
        _inner = inner;
        _positions = positions;
        _names = names;
      }

      public bool IsSynchronous { get { return _inner.IsSynchronous; } }

      public object[] AllocateInputs()
      {
        return _inner.AllocateInputs();
      }

      public object Invoke(object instance, object[] inputs, out object[] outputs)
      {
        // Parameters are checked in declaration order, so when several are null the exception
        // names the first of them.
        for (int i = 0; i < _positions.Length; i++)
        {
          if (inputs[_positions[i]] == null)
            throw new ArgumentNullException(_names[i]);
        }
        return _inner.Invoke(instance, inputs, out outputs);
      }

      public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
      {
        return _inner.InvokeBegin(instance, inputs, callback, state);
      }

      public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
      {
        return _inner.InvokeEnd(instance, out outputs, result);
      }
    }
  }
}
