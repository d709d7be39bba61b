<%-- Stand-in for Santander's OFS web service (ofs.asmx); the code is in App_Code/SantanderStandIn.cs. --%>
<%@ WebService Language="C#" Class="Minovia.SantanderStandIn.OFSStandIn" %>
