/*
 * Composite routine kinds: sequence, selector, priority, iterator and parallel.
 */
using UnityEngine;

	public enum RoutineType {SEQUENCE, SELECTOR, PRIORITY, ITERATOR, PARALELL};
