/*
 * An error that carries the loader whose open failed.
 */
internal interface IEnrichedError
{
    TrackedLoader Context();
}
