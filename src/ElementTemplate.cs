/*
 * The template a settings item or column is shown with. The files only keep and compare it by
 * reference, and the JSON settings carry it as an object.
 */
public sealed class ElementTemplate
{
}
