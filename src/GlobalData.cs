/*
 * Builds, on first access only, a static map from each MEP domain to an ordered list of part
 * types, and maps domain and type pairs to custom IFC property set names. The map is cached and
 * shared by every caller, so changes made to the returned lists are seen everywhere. Property set
 * names exist only for the ten mechanical duct types; any other pair gives "UnknownCombination".
 */
using System;
using System.Collections.Generic;
using Autodesk.Aec.Building.DatabaseServices;
using DT = Autodesk.Aec.Building.DatabaseServices.Type; // Type is a reserved .NET class name

namespace MEPIFCDictEdit
{
	/// <summary>
	/// Callers see the types in the order they were added.
	/// </summary>
	public class MEPTypeList : List<DT>
	{
	}

	public class MEPDomainTypeHierarchy : Dictionary<Domain, MEPTypeList>
	{
	}

	public class GlobalData
	{
		private static MEPDomainTypeHierarchy m_domain_type_hierarchy;
		public static MEPDomainTypeHierarchy DomainTypeHierarchy
		{
			get
			{
				// Later calls return the cached map, together with any edits callers have made to
				// it.
				if (null != m_domain_type_hierarchy) return m_domain_type_hierarchy;

				m_domain_type_hierarchy = new MEPDomainTypeHierarchy();

				// The mechanical list holds the ten duct types.
				MEPTypeList ml = new MEPTypeList();
				// DuctSegments
				ml.Add(DT.DuctCross);
				ml.Add(DT.DuctElbow);
				ml.Add(DT.DuctEndcap);
				ml.Add(DT.DuctOffset);
				ml.Add(DT.DuctPants);
				ml.Add(DT.DuctTakeoff);
				ml.Add(DT.DuctTee);
				ml.Add(DT.DuctTransition);
				ml.Add(DT.DuctVee);
				ml.Add(DT.DuctWye);
				m_domain_type_hierarchy[Domain.DomainMechanical] = ml;

				// The plumbing list is built the same way, with eleven entries in the order they
				// are added.
				ml = new MEPTypeList();
				// PipeSegments
				ml.Add(DT.PipeCaptop);
				ml.Add(DT.PipeCoupling);
				ml.Add(DT.DuctCross);
				ml.Add(DT.DuctElbow);
				ml.Add(DT.DuctEndcap);
				ml.Add(DT.DuctOffset);
				ml.Add(DT.PipeOffsetTransition);
				ml.Add(DT.DuctTakeoff);
				ml.Add(DT.DuctTee);
				ml.Add(DT.DuctTransition);
				ml.Add(DT.DuctWye);
				m_domain_type_hierarchy[Domain.DomainPlumbing] = ml;

				// The electrical list is built from raw numeric casts, in the order written here
				// rather than in numeric order. Each cast yields a DT value whether or not the
				// enum names it.
				ml = new MEPTypeList();
				ml.Add((DT)1000);
				ml.Add((DT)1001);
				ml.Add((DT)1003);
				ml.Add((DT)1002);
				ml.Add((DT)1068);
				ml.Add((DT)1056);
				ml.Add((DT)1004);
				ml.Add((DT)1005);
				ml.Add((DT)1053);
				ml.Add((DT)1006);
				ml.Add((DT)1007);
				ml.Add((DT)1008);
				ml.Add((DT)1009);
				ml.Add((DT)1047);
				ml.Add((DT)(-1));
				ml.Add((DT)1010);
				ml.Add((DT)1011);
				ml.Add((DT)1012);
				ml.Add((DT)1013);
				ml.Add((DT)1014);
				ml.Add((DT)1015);
				ml.Add((DT)1073);
				ml.Add((DT)1020);
				ml.Add((DT)1016);
				ml.Add((DT)1072);
				ml.Add((DT)1069);
				ml.Add((DT)1017);
				ml.Add((DT)1019);
				ml.Add((DT)1018);
				ml.Add((DT)1074);
				ml.Add((DT)1021);
				ml.Add((DT)1022);
				ml.Add((DT)1059);
				ml.Add((DT)1023);
				ml.Add((DT)1025);
				ml.Add((DT)1024);
				ml.Add((DT)1071);
				ml.Add((DT)1026);
				ml.Add((DT)1027);
				ml.Add((DT)1028);
				ml.Add((DT)1048);
				ml.Add((DT)1029);
				ml.Add((DT)1049);
				ml.Add((DT)1060);
				ml.Add((DT)1055);
				ml.Add((DT)1064);
				ml.Add((DT)1070);
				ml.Add((DT)1030);
				ml.Add((DT)1032);
				ml.Add((DT)1033);
				ml.Add((DT)1052);
				ml.Add((DT)1035);
				ml.Add((DT)1036);
				ml.Add((DT)1075);
				ml.Add((DT)1034);
				ml.Add((DT)1067);
				ml.Add((DT)1037);
				ml.Add((DT)1038);
				ml.Add((DT)1065);
				ml.Add((DT)1054);
				ml.Add((DT)1050);
				ml.Add((DT)1031);
				ml.Add((DT)1061);
				ml.Add((DT)1051);
				ml.Add((DT)1066);
				ml.Add((DT)1057);
				ml.Add((DT)1039);
				ml.Add((DT)1062);
				ml.Add((DT)1040);
				ml.Add((DT)1041);
				ml.Add((DT)1042);
				ml.Add((DT)1043);
				ml.Add((DT)1063);
				ml.Add((DT)1044);
				ml.Add((DT)1045);
				ml.Add((DT)1046);
				ml.Add((DT)1058);
				m_domain_type_hierarchy[Domain.DomainElectrical] = ml;

				return m_domain_type_hierarchy;
			}
		}

		/// <summary>
		/// A non-mechanical domain breaks out of the outer switch, and a mechanical type outside
		/// the ten duct cases falls past the inner switch. Both cases give "UnknownCombination".
		/// </summary>
		public static string CustomIFCPropertySetName(Domain domain, DT type)
		{
			switch (domain)
			{
				case Domain.DomainMechanical:
					switch (type)
					{
						# region Duct Segments

						case DT.DuctCross:
							return "MEP_DuctCross";
						case DT.DuctElbow:
							return "MEP_DuctElbow";
						case DT.DuctEndcap:
							return "MEP_DuctEndcap";
						case DT.DuctOffset:
							return "MEP_DuctOffset";
						case DT.DuctPants:
							return "MEP_DuctPants";
						case DT.DuctTakeoff:
							return "MEP_DuctTakeoff";
						case DT.DuctTee:
							return "MEP_DuctTee";
						case DT.DuctTransition:
							return "MEP_DuctTransition";
						case DT.DuctVee:
							return "MEP_DuctVee";
						case DT.DuctWye:
							return "MEP_DuctWye";

						# endregion
					}
					break;
			}
			return "UnknownCombination";
		}
	}
}
