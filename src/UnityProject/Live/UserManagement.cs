/*
 * Declares UserManagement, a subclass that adds nothing to UserManagementBase.
 */
using UnityEngine;


public class UserManagement : UserManagementBase
{
}
