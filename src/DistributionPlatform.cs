/*
 * The store (distribution platform) a game or trainer edition belongs to. The catalogue's dist*
 * flags, the saved edition choice per title and the platform pickers all use it. ChChoice is the
 * pickers' "choose" entry and is removed from the lists they offer.
 */
public enum DistributionPlatform
{
    None,
    Steam,
    Gog,
    EAPlay,
    UbisoftConnect,
    UbisoftPlus,
    XboxGamePass,
    Epic,
    RockstarLauncher,
    Bethesda,
    WindowsStore,
    Oculus,
    Retail,
    ChChoice
}
