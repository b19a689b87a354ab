// Stand-in for PUN classic's PhotonView (RPCs run at once on this GameObject, as PUN does for the sender).
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    /// <summary>
    /// Setting it only stores the number; PUN also derives the owner from it and registers the
    /// view.
    /// </summary>
    public int viewID { get; set; }

    public PhotonPlayer owner { get; internal set; }

    public object[] instantiationData { get; set; }

    public bool isMine
    {
        get { return owner == null ? PhotonNetwork.isMasterClient : owner.IsLocal; }
    }

    /// <summary>
    /// Nothing is sent: unlike PUN, where All also runs the call on every other client in the room,
    /// only this object's components run it.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (CallRpc(behaviour, methodName, parameters))
            {
                found = true;
            }
        }
        if (!found)
        {
            string types = "";
            foreach (object parameter in parameters)
            {
                types += (types.Length == 0 ? "" : ", ") + (parameter == null ? "null" : parameter.GetType().Name);
            }
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + types);
        }
    }

    // Calls the [PunRPC] method of that name whose parameters fit the arguments (any access, base classes included); false if none.
    private static bool CallRpc(UnityEngine.MonoBehaviour behaviour, string methodName, object[] args)
    {
        for (System.Type type = behaviour.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true) || !Fits(method.GetParameters(), args))
                {
                    continue;
                }
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
        }
        return false;
    }

    private static bool Fits(ParameterInfo[] parameters, object[] args)
    {
        if (parameters.Length != args.Length)
        {
            return false;
        }
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
            {
                return false;
            }
        }
        return true;
    }
}
