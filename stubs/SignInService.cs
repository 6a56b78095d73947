/*
 * Stand-in for the program's sign-in service (its account server, which cannot be had here). It
 * reaches no server. An account whose e-mail address is well-formed and whose password is given
 * signs in as a free member: the stand-in reports no paid membership and grants no licence;
 * anything else is rejected.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

internal static class SignInService
{
    private static readonly EmailAddressAttribute emailAddress = new EmailAddressAttribute();

    /// <summary>True when the account is signed in (as a free, unpaid member), false when it is rejected.</summary>
    public static Task<bool> SignInAsync(string email, string passwordHash)
    {
        return Task.FromResult(emailAddress.IsValid(email) && !string.IsNullOrEmpty(passwordHash));
    }
}
