/*
 * Maps a fixed asset type folder to a DTO holding its id, its name and the simple DTOs of the
 * fixed asset types whose FolderId matches, read from the injected device context on every call.
 */
using Tallarel.Helpdesk.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.RestModels.FixedAssets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.FixedAssets
{
	public class FixedAssetTypeFolderPresenter : IPresenter<FixedAssetTypeFolder, FixedAssetTypeFolderWithItemsDto>
    {
        private readonly IDeviceContext _deviceContext;

        public FixedAssetTypeFolderPresenter(IDeviceContext deviceContext)
        {
            _deviceContext = deviceContext;
        }

        public FixedAssetTypeFolderWithItemsDto Present(FixedAssetTypeFolder presentable) => new FixedAssetTypeFolderWithItemsDto()
        {
            Id = presentable.Id,
            Name = presentable.Name,
            Items = _deviceContext.FixedAssetTypes.Where(x => x.FolderId == presentable.Id)
                .ToArray().Select(x => x.ToSimpleDto()).ToArray(),
        };
    }
}
