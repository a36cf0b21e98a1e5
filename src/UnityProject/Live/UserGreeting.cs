/*
 * Declares UserGreeting, a subclass that adds nothing to UserGreetingBase.
 */
using UnityEngine;


public class UserGreeting : UserGreetingBase
{
}
