using Newtonsoft.Json;

/// <summary>
/// The token part of a sign-in reply, and the whole reply of the refresh-token call, under the
/// token endpoint's names (as AuthenticateModel has them). AccessToken arrives rotated:
/// Util.DecryptToken restores it before it is sent as Bearer. Issued and Expires are dates as text
/// (RFC 1123), which callers parse with Convert.ToDateTime. DaysTillPasswordExpiry and
/// IdentityState come only when the password is about to expire.
/// </summary>
public class AuthTokenResponse
{
    [JsonProperty("access_token")]
    public string AccessToken { get; set; }

    [JsonProperty("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonProperty("expires_in")]
    public int ExpiresIn { get; set; }

    [JsonProperty(".issued")]
    public string Issued { get; set; }

    [JsonProperty(".expires")]
    public string Expires { get; set; }

    [JsonProperty("identityState")]
    public string IdentityState { get; set; }

    [JsonProperty("daysTillPasswordExpiry")]
    public int? DaysTillPasswordExpiry { get; set; }
}
