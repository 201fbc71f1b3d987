#region Using Directives

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
}
