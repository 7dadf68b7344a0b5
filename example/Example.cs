/*
 * Builds an in-memory web holding one list, then adds one task per command-line argument, with a
 * "members" assignment bound to Contribute. It runs the ItemAdded receiver on each task and prints
 * the task's role assignments afterwards.
 */
using System;
using System.Linq;
using ItemAddedEventHandler;
using Microsoft.SharePoint;

SPWeb web = new();
// Registered under "/" so the receiver's RelativeWebUrl of "/" finds this web through
// SPSite.OpenWeb.
SPWeb.Webs["/"] = web;
SPList list = new();
Guid listId = Guid.NewGuid();
web.Lists[listId] = list;
for (int id = 1; id <= args.Length; id++)
{
    SPListItem task = new() { Web = web };
    task["Assigned To"] = args[id - 1];
    SPRoleAssignment members = new("members", "", "members", "");
    members.RoleDefinitionBindings.Add(web.RoleDefinitions["Contribute"]);
    task.RoleAssignments.Add(members);
    list.Items[id] = task;
    new ItemAddedPermissionControl().ItemAdded(new() { RelativeWebUrl = "/", ListId = listId, ListItemId = id });
    Console.WriteLine(id + ": " + string.Join(", ", task.RoleAssignments.Select(a => a.LoginName + " " + string.Join("+", a.RoleDefinitionBindings))));
}
