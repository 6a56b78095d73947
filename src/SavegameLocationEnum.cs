/*
 * The base folder of a game's saves as the identifier file's idItem numbers it; 0 and numbers
 * past the list are not a location.
 */
internal enum SavegameLocationEnum
{
    InvalidLocation,
    MyAddons,
    MyAddonsClient,
    Desktop,
    Client,
    RoamingData,
    LocalData,
    LocalMicrosoft
}
