// Stand-in for PUN classic's AuthenticationValues (only the user id).
public class AuthenticationValues
{
    public AuthenticationValues()
    {
    }

    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }

    public string UserId { get; set; }
}
