/*
 * Handler type for the parameterless OnSurvey event of the _ICSFEvents dispinterface.
 */
namespace GARVIVEX
{
    public delegate void _ICSFEvents_OnSurveyEventHandler();
}
