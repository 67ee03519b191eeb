/*
 * Applies group selection rules to a component list. SwitchCheckBoxState follows the selected
 * component's current IsSelected, while SwitchCheckBoxStateFromTextBlock inverts it and then
 * applies the rules. Because the Obsolete attribute has error set to true, any reference to this
 * class is a compile error.
 */
using System;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    [Obsolete("This class should not be used anymore!", true)]
    public class ComponentListCheckboxSelector : IComponentListCheckboxSelector
    {
        public void SwitchCheckBoxStateFromTextBlock(ComponentListInfo componentListInfo)
        {
            if (componentListInfo?.SelectedComponent == null)
            {
                return;
            }

            if (componentListInfo.SelectedComponent.IsSelected)
            {
                DeSelectComponentsOfGroup(componentListInfo);
            }
            else
            {
                SelectComponentsOfGroup(componentListInfo);
            }
        }

        public void SwitchCheckBoxState(ComponentListInfo componentListInfo)
        {
            if (componentListInfo?.SelectedComponent == null)
            {
                return;
            }

            if (componentListInfo.SelectedComponent.IsSelected)
            {
                SelectComponentsOfGroup(componentListInfo);
            }
            else
            {
                DeSelectComponentsOfGroup(componentListInfo);
            }
        }

        /// <summary>
        /// Selecting the group's main component also selects every member of the same group whose
        /// Name differs from the GroupName. Selecting any other member selects only that member.
        /// Example: in a group "Tools" with entries "Tools", "A" and "B", when the main component
        /// is selected, "A" and "B" are set true and then the selected entry is set true.
        /// </summary>
        private static void SelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            if (componentListInfo.SelectedComponent == null)
            {
                return;
            }

            var currentGroupName = componentListInfo.SelectedComponent.GroupName;
            var mainGroupComponent = componentListInfo.GetMainComponentOfGroup();

            // The group match is ordinal, so "tools" and "Tools" count as different groups.
            var componentsOfGroup = componentListInfo.AvailableComponents.Where(com => com.GroupName.Equals(currentGroupName, StringComparison.Ordinal) && com.GroupName != com.Name).ToList();

            if (mainGroupComponent == componentListInfo.SelectedComponent)
            {
                componentsOfGroup.ForEach(com => com.IsSelected = true);
            }
            componentListInfo.SelectedComponent.IsSelected = true;
        }

        /// <summary>
        /// Deselecting a member that is not the main component also clears the group's main
        /// component. Deselecting the main component leaves the other members as they are. Example:
        /// unticking "A" unticks "Tools" but keeps "B".
        /// </summary>
        private static void DeSelectComponentsOfGroup(ComponentListInfo componentListInfo)
        {
            if (componentListInfo.SelectedComponent != null)
            {
                var mainGroupComponent = componentListInfo.GetMainComponentOfGroup();
                if (mainGroupComponent != componentListInfo.SelectedComponent && mainGroupComponent != null)
                {
                    mainGroupComponent.IsSelected = false;
                }
                componentListInfo.SelectedComponent.IsSelected = false;
            }
        }
    }
}
