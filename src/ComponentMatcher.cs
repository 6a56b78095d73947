/*
 * Tests a tracked item against the optional criteria of ItemProvider2.GetEntriesByCriteria: vendor
 * id, product id, release number (BCD) and serial number. A null criterion matches anything; an
 * item that is not a ComponentInfo never matches.
 */
internal static class ComponentMatcher
{
    public static bool Matches(TrackedLoader loader, int? vendorId, int? productId, int? releaseBcd, string serial)
    {
        ComponentInfo component = loader as ComponentInfo;
        if (component == null)
        {
            return false;
        }
        return (vendorId == null || component.Attributes() == vendorId.Value)
            && (productId == null || component.Revision() == productId.Value)
            && (releaseBcd == null || component.GetPackedVersion() == releaseBcd.Value)
            && (serial == null || component.GetCompany() == serial);
    }
}
