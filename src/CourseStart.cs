/*
 * Adds no members to Node; it only gives course-start nodes their own type.
 */
using UnityEngine;

public class CourseStart : Node {

}
