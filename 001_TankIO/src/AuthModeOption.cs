/*
 * Lists Photon client authentication modes, valued 0 to 2 in declaration order.
 */
#region Using Directives

#endregion

public enum AuthModeOption {
    Auth = 0,
    AuthOnce = 1,
    AuthOnceWss = 2 
}
