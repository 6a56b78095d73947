/*
 * Stand-in for the program's sign-in service (its account server, which cannot be had here). It
 * reaches no server. An account whose e-mail address is well-formed and whose password is given
 * signs in as a free member: the account it hands back carries no paid membership and no licence;
 * anything else is rejected.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

internal static class SignInService
{
    private static readonly EmailAddressAttribute emailAddress = new EmailAddressAttribute();

    /// <summary>The signed-in account (a free, unpaid member), or null when the login is rejected.</summary>
    public static Task<UserAccount> SignInAsync(string email, string passwordHash)
    {
        if (!emailAddress.IsValid(email) || string.IsNullOrEmpty(passwordHash))
            return Task.FromResult<UserAccount>(null);

        return Task.FromResult(new UserAccount { Email = email });
    }
}
