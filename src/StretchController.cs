/*
 * Base class for the module's API controllers, pointing their localized text lookups at
 * StretchResource.
 */
using Zalvotia.Lantavia.Stretch.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace Zalvotia.Lantavia.Stretch;

public abstract class StretchController : AbpController
{
    protected StretchController()
    {
        LocalizationResource = typeof(StretchResource);
    }
}
