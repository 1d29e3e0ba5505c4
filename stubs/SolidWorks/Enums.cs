// Stand-in for the SolidWorks constants interop (SolidWorks.Interop.swconst): only the enums and members
// the project's code names, with the values of the real interop.
namespace SolidWorks.Interop.swconst
{
    public enum swDocumentTypes_e { swDocNONE = 0, swDocPART = 1, swDocASSEMBLY = 2, swDocDRAWING = 3 }
    public enum swCustomInfoType_e { swCustomInfoText = 30 }
    public enum swOpenDocOptions_e { swOpenDocOptions_Silent = 1 }
    public enum swComponentSuppressionState_e { swComponentSuppressed = 0, swComponentLightweight = 1, swComponentFullyResolved = 2, swComponentFullyLightweight = 4 }
    public enum swFeatureSuppressionAction_e { swSuppressFeature = 0, swUnSuppressFeature = 1 }
    public enum swRebuildOptions_e { swRebuildAll = 1, swForceRebuildAll = 2 }
    public enum swSetValueInConfiguration_e { swSetValue_InThisConfiguration = 1 }
    public enum swDimensionParamType_e { swDimensionParamTypeDoubleLinear = 0, swDimensionParamTypeDoubleAngular = 1 }
    public enum swStandardViews_e { swFrontView = 1, swBackView = 2, swLeftView = 3, swRightView = 4, swTopView = 5, swBottomView = 6, swIsometricView = 7 }
    public enum swDwgPaperSizes_e
    {
        swDwgPaperAsize = 0, swDwgPaperAsizeVertical = 1, swDwgPaperBsize = 2, swDwgPaperCsize = 3, swDwgPaperDsize = 4, swDwgPaperEsize = 5,
        swDwgPaperA4size = 6, swDwgPaperA4sizeVertical = 7, swDwgPaperA3size = 8, swDwgPaperA2size = 9, swDwgPaperA1size = 10, swDwgPaperA0size = 11
    }
    public enum swFileLoadError_e { swGenericError = 1 }
    public enum swSaveAsOptions_e { swSaveAsOptions_Silent = 1 }
    public enum swBoundingBoxOptions_e { swBoundingBoxIncludeSketches = 2 }
    public enum swSMBendState_e { swSMBendStateFlattened = 2, swSMBendStateFolded = 3 }
    public enum swSummInfoField_e { swSumInfoTitle = 0, swSumInfoAuthor = 2, swSumInfoCreateDate = 6, swSumInfoSaveDate = 7 }
    public enum swUserPreferenceStringValue_e
    {
        swFileLocationsDocumentTemplates = 6, swDefaultTemplatePart = 8, swDefaultTemplateAssembly = 9, swDefaultTemplateDrawing = 10,
        swFileLocationsMaterialDatabases = 28, swFileLocationsWeldmentProfiles = 29
    }
    // The value of this member is the stand-in's own (the code only needs it distinct from the raw 198 it also passes).
    public enum swUserPreferenceToggle_e { swResolveQuicklyAndSilently = 100000 }
    public enum swViewDisplayMode_e { swViewDisplayMode_ShadedWithEdges = 5 }
    public enum swCommandItemType_e { swToolbarItem = 2 }
}
