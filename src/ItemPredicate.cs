/*
 * A filter over tracked items, as passed to ItemProvider2's predicate queries.
 */
public delegate bool ItemPredicate(TrackedLoader item);
