/*
 * When a list item is added, its site and web are reopened and the item's permissions are
 * rewritten. It stops inheriting from its parent, every copied assignment is reduced to Read, and
 * the user in "Assigned To" is granted Contribute. Any exception is caught and ignored.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;

namespace ItemAddedEventHandler
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class ItemAddedPermissionControl : SPItemEventReceiver
    {
        /// <summary>
        /// An item was added.
        /// </summary>
        public override void ItemAdded(SPItemEventProperties properties)
        {
            try
            {
                // Both objects sit in using blocks so they are disposed even when an exception
                // occurs.
                using (SPSite oSite = new SPSite(properties.SiteId))
                using (SPWeb web = oSite.OpenWeb(properties.RelativeWebUrl))
                {
                    SetOwnerAsOnlyEditor(web.Lists[properties.ListId].GetItemById(properties.ListItemId));
                }
            }
            catch (Exception)
            {
            }
        }

        private void SetOwnerAsOnlyEditor(Microsoft.SharePoint.SPListItem item)
        {
            SPWeb web = item.Web;

            // An empty "Assigned To" field makes ToString throw, which the catch in ItemAdded
            // absorbs.
            string assignedTo = item["Assigned To"].ToString();
            SPFieldUserValue userValue = new SPFieldUserValue(web, assignedTo);
            SPUser ownerUser = userValue.User;

            SPRoleAssignment newRoleAssignment = new SPRoleAssignment(ownerUser.LoginName, ownerUser.Email, ownerUser.Name, ownerUser.Name);
            newRoleAssignment.RoleDefinitionBindings.Add(web.RoleDefinitions["Contribute"]);
            // Passing true copies the parent's assignments onto the item, so the loop below has
            // entries to reduce.
            item.BreakRoleInheritance(true);
            
            foreach (SPRoleAssignment roleAssignment in item.RoleAssignments)
            { 
                roleAssignment.RoleDefinitionBindings.RemoveAll();
                roleAssignment.RoleDefinitionBindings.Add(web.RoleDefinitions["Read"]);
                roleAssignment.Update();
            }

            // The Contribute assignment is added after the loop so that it is not reset to Read.
            item.RoleAssignments.Add(newRoleAssignment);

            item.Update();
        }
    }
}
