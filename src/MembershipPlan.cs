/*
 * The membership a user can choose on the pricing panel.
 */
public enum MembershipPlan
{
    Monthly,
    Yearly,
    Lifetime
}
