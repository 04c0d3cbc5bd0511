/*
 * Wraps a RemoteMethodInvoker delegate so it survives ISerializable serialization and can be run
 * later through IRemoteExecutable.Execute. GetObjectData stores the delegate directly when it has
 * no target or its target's type is serializable. Otherwise it records the MethodInfo plus every
 * instance field of the declaring type. The serialization constructor then builds a fresh target
 * from a parameterless constructor, restores those fields and binds the delegate to it again.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Reflection;
using ECommunicationServer.Portal;

namespace ECommunicationServer.Commands
{
    [Serializable]
    internal class UniversalCmd : IRemoteExecutable, ISerializable
    {
        private RemoteMethodInvoker _action;

        public UniversalCmd(RemoteMethodInvoker method)
        {
            // A null delegate is rejected here, so an instance built through this constructor
            // always has something for Execute to call.
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            _action = method;
        }

        public RemoteMethodInvoker Action
        {
            get { return _action; }
        }

        public UniversalCmd(SerializationInfo info, StreamingContext context)
        {
            // The flag written by GetObjectData selects which of the two layouts follows in the
            // stream.
            if (info.GetBoolean("isSerializable"))
            {
                _action = (RemoteMethodInvoker)info.GetValue("action", typeof(RemoteMethodInvoker));
            }
            else
            {
                MethodInfo method = (MethodInfo)info.GetValue("method", typeof(MethodInfo));
                // The target is rebuilt from scratch, so its type needs a parameterless
                // constructor, public or not.
                ConstructorInfo ctor = GetParameterlessConstructor(method.DeclaringType);
                if (ctor == null)
                {
                    throw new InvalidOperationException(string.Format(
                        "The type '{0}' has no parameterless constructor", 
                            method.DeclaringType.FullName));
                }
                object target = ctor.Invoke(null);
                FieldInfo[] fields = GetAllInstanceFields(method.DeclaringType);
                foreach (FieldInfo field in fields)
                {
                    // Each field is read back under the "field." prefix using the field's own
                    // type; a key absent from the stream makes GetValue throw
                    // SerializationException.
                    Object value = info.GetValue("field." + field.Name, field.FieldType);
                    field.SetValue(target, value);
                }

                _action = (RemoteMethodInvoker)Delegate.CreateDelegate(
                    typeof(RemoteMethodInvoker), target, method);
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null delegate or a static method (null Target) takes this branch too, as does any
            // target whose type is marked serializable.
            if (_action == null || _action.Target == null
                || _action.Target.GetType().IsSerializable)
            {
                info.AddValue("isSerializable", true);
                info.AddValue("action", _action);
            }
            else
            {
                // Checked before anything is written, so a target that could not be rebuilt fails
                // at serialization rather than on the receiving side.
                if (GetParameterlessConstructor(_action.Method.DeclaringType) == null)
                {
                    throw new InvalidOperationException(string.Format(
                        "The type '{0}' has no parameterless constructor",
                        _action.Method.DeclaringType.FullName));
                }

                info.AddValue("isSerializable", false);
                info.AddValue("method", _action.Method);

                FieldInfo[] fields = GetAllInstanceFields(_action.Method.DeclaringType);
                foreach (FieldInfo field in fields)
                {
                    info.AddValue("field." + field.Name, field.GetValue(_action.Target));
                }
            }
        }

        private static ConstructorInfo GetParameterlessConstructor(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance 
                | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        }

        private static FieldInfo[] GetAllInstanceFields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic);
        }

        void IRemoteExecutable.Execute(CallContext context, IPrincipal user)
        {
            _action(context, user);
        }
    }
}
