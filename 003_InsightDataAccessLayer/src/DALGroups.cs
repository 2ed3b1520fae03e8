using System;
using System.Data.SqlClient;
using Insight.BusinessEntities;
using System.Data;

namespace Insight.DataAccessLayer
{
    /// <summary>
    /// Class which is used to build and execute all the groups related stored procedures
    /// </summary>
    public class DALGroups
    {
        /// <summary>
        /// Stored procedure for adding groups - considered added group is child of 
        /// group id passed parameter
        /// </summary>
        public const string SlnGroupAdd = "[sln].[p_Group_Add]";
        /// <summary>
        /// Stored procedure for deleting groups - on cascade deletes all its 
        /// descendent groups and actions
        /// </summary>
        public const string SlnGroupDelete = "[sln].[p_Group_Delete]";
        /// <summary>
        /// Stored procedure for getting group details
        /// </summary>
        public const string SlnGroupGet = "[sln].[p_Group_Get]";
        /// <summary>
        /// Stored procedure for updating group details
        /// </summary>
        public const string SlnGroupUpdate = "[sln].[p_Group_Update]";
        /// <summary>
        /// Stored procedure for updating groups hierarchy structures - on moving a 
        /// group or parent from source to destination group/parent
        /// </summary>
        public const string SlnGroupHierarchyUpdate = "[sln].[p_GroupHierarchy_Update]";
        /// <summary>
        /// Stored procedure for updating group action hierarchy structures - on moving a 
        /// group or parent from source to destination group/parent
        /// </summary>
        public const string SlnGroupActionHierarchyUpdate = "[sln].[p_GroupActionHierarchy_Update]";
        //parameters
        private const string paramGroupID = "@GroupID";
        private const string paramParentGroupID = "@ParentGroupID";
        private const string paramProjectID = "@ProjectID";
        private const string paramGroupName = "@GroupName";
        private const string paramModelID = "@ModelID";
        private const string paramModelActionID = "@ModelActionID";
        private const string paramGroupDescription = "@GroupDescription";

        private const string GroupID = "ID";
        private const string GroupName = "GroupName";
        private const string GroupDescription = "GroupDescription";
        private const string ModelID = "ModelID";

        /// <summary>
        /// Stored procedure for getting group deleting group units - 
        /// on cascade for the selected group and its childs
        /// </summary>
        private const string slnGetGroupDeleteHierarchy = "[sln].[p_Group_DeleteHierarchy_Get]";
        private const string paramParentModelActionID = "@ParentModelActionID";
        /// <summary>
        /// Stored procedure for copying the selected group along with its children
        /// </summary>
        private const string slnGroupCopy = "[SLN].[P_Group_Copy]";
        private const string paramOutGroupID = "@OutGroupID";
        private const string paramActionID = "@ActionID";
        /// <summary>
        /// Stored procedure for deleting a model action
        /// </summary>
        public const string SlnActionDelete = "[sln].[p_Action_Delete]";

        private DataAccessHelper dataAccessHelper;
        private string strConnectionString = string.Empty;

        public DALGroups(string _connectionString)
        {
            dataAccessHelper = new DataAccessHelper(_connectionString);
            strConnectionString = _connectionString;
        }

        #region GroupDAL Public methods
        /// <summary>
        /// Gets the currently selected group details
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <returns></returns>
        public SlnModelActionGroup GetSelectedGroup(int iGroupID)
        {
            //group identifier - primy key
            SqlParameter sqlpGroupID = new SqlParameter(paramGroupID, SqlDbType.Int);
            // The identifier is the only input, so the procedure receives exactly one parameter
            // for the lookup.
            sqlpGroupID.IsNullable = false;
            sqlpGroupID.Direction = ParameterDirection.Input;
            sqlpGroupID.Value = iGroupID;
            dataAccessHelper.AddParameter(sqlpGroupID);
            //executing the stored procedure
            DataSet dsGroupDetail = dataAccessHelper.ExecuteDataSet(SlnGroupGet, CommandType.StoredProcedure);
            //if the result dataset not empty
            if(dsGroupDetail != null && dsGroupDetail.Tables.Count > 0 && dsGroupDetail.Tables[0].Rows.Count > 0)
            {
                //building the group
                DataRow dtrGroup = dsGroupDetail.Tables[0].Rows[0];
                SlnModelActionGroup slngroup = new SlnModelActionGroup();
                // Direct casts require these columns to come back as non-null int values, or an
                // InvalidCastException is thrown.
                slngroup.GroupID = (int)dtrGroup["GroupID"];
                slngroup.GroupName = dtrGroup[GroupName].ToString();
                slngroup.GroupDescription = dtrGroup[GroupDescription].ToString();
                slngroup.ModelID = (int)dtrGroup[ModelID];
                //returns group object
                return slngroup;
            }
            // Null signals that no row came back, for example when the identifier does not exist.
            return null;
        }//GetSelectedGroup()

        /// <summary>
        /// Adds a new group or a child under a group
        /// </summary>
        /// <param name="iModelD"></param>
        /// <param name="strGroupName"></param>
        /// <param name="strGroupDescription"></param>
        /// <param name="iGroupID"></param>
        /// <returns></returns>
        public int AddGroup(int iModelD, string strGroupName, 
            string strGroupDescription, int? iGroupID)
        {
            // The order of the array is fixed because the identifier is read back from index 3
            // after execution.
            SqlParameter[] sqlpGroupAdd = new SqlParameter[4];
            //model id
            sqlpGroupAdd[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            sqlpGroupAdd[0].Direction = ParameterDirection.Input;
            sqlpGroupAdd[0].Value = iModelD;
            //group name
            sqlpGroupAdd[1] = new SqlParameter(paramGroupName, SqlDbType.VarChar, 100);
            sqlpGroupAdd[1].Direction = ParameterDirection.Input;
            sqlpGroupAdd[1].Value = strGroupName;
            // No size is given, so the length is taken from the value supplied.
            sqlpGroupAdd[2] = new SqlParameter(paramGroupDescription, SqlDbType.VarChar);
            sqlpGroupAdd[2].Direction = ParameterDirection.Input;
            sqlpGroupAdd[2].Value = strGroupDescription;
            //out parameter for returning group id
            sqlpGroupAdd[3] = new SqlParameter(paramGroupID, SqlDbType.Int);
            // InputOutput carries the parent group in and the new group identifier out; a null
            // parent is allowed because IsNullable is set.
            sqlpGroupAdd[3].Direction = ParameterDirection.InputOutput;
            sqlpGroupAdd[3].IsNullable = true;
            // A null iGroupID means the new group is added with no parent group.
            sqlpGroupAdd[3].Value = iGroupID;
            //adding the parameter and their values
            dataAccessHelper.AddParameters(sqlpGroupAdd);
            //executing the stored procedure
            dataAccessHelper.ExecuteNonQuery(SlnGroupAdd, CommandType.StoredProcedure);
            //returning the stored procedure returned value
            return (int)sqlpGroupAdd[3].Value;
        }//AddGroup()

        /// <summary>
        /// Updates details of the selected group
        /// </summary>
        /// <param name="iModelID"></param>
        /// <param name="iGroupID"></param>
        /// <param name="strGroupName"></param>
        /// <returns></returns>
        public int UpdateGroup(int iModelID, int iGroupID, string strGroupName, string strGroupDescription)
        {
            // All four values are sent on every update, so callers must pass the current name and
            // description even when only one of them changes.
            SqlParameter[] sqlpGroupUpdate = new SqlParameter[4];
            //model id
            sqlpGroupUpdate[0] = new SqlParameter(paramModelID, SqlDbType.Int);
            sqlpGroupUpdate[0].Direction = ParameterDirection.Input;
            sqlpGroupUpdate[0].Value = iModelID;
            //group identifier
            sqlpGroupUpdate[1] = new SqlParameter(paramGroupID, SqlDbType.Int);
            sqlpGroupUpdate[1].Direction = ParameterDirection.Input;
            sqlpGroupUpdate[1].Value = iGroupID;
            //group name
            sqlpGroupUpdate[2] = new SqlParameter(paramGroupName, SqlDbType.VarChar, 100);
            sqlpGroupUpdate[2].Direction = ParameterDirection.Input;
            sqlpGroupUpdate[2].Value = strGroupName;
            //group description
            sqlpGroupUpdate[3] = new SqlParameter(paramGroupDescription, SqlDbType.VarChar, 100);
            sqlpGroupUpdate[3].Direction = ParameterDirection.Input;
            sqlpGroupUpdate[3].IsNullable = true;
            sqlpGroupUpdate[3].Value = strGroupDescription;
            //adding the parameters with their values
            dataAccessHelper.AddParameters(sqlpGroupUpdate);
            //executing the stored procedure
            return dataAccessHelper.ExecuteNonQuery(SlnGroupUpdate, CommandType.StoredProcedure);            
        }//UpdateGroup()

        /// <summary>
        /// Deletes the details of selected group
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <returns></returns>
        public int DeleteGroup(int iGroupID)
        {
            // The procedure removes the group's descendant groups and actions as well, so this
            // single identifier can delete a whole branch.
            SqlParameter[] sqlpGroupDelete = new SqlParameter[1];
            //group identifier
            sqlpGroupDelete[0] = new SqlParameter(paramGroupID, SqlDbType.Int);
            sqlpGroupDelete[0].Direction = ParameterDirection.Input;
            sqlpGroupDelete[0].IsNullable = false;
            sqlpGroupDelete[0].Value = iGroupID;
            //adding the parameter and their values
            dataAccessHelper.AddParameters(sqlpGroupDelete);
            //executing the stored procedure
            return dataAccessHelper.ExecuteNonQuery(SlnGroupDelete, CommandType.StoredProcedure);
        }//DeleteGroup()

        /// <summary>
        /// Updates the groups hierarchy structures - on move drang & drop
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <param name="iParentGroupID"></param>
        /// <returns></returns>
        public int UpdateGroupHierarchy(int iGroupID, int iParentGroupID)
        {
            // Moving a group means passing the group and its new parent; the return value is the
            // affected row count reported by ExecuteNonQuery.
            SqlParameter[] arrSqlpGroupHierarchyUpdate = new SqlParameter[2];
            //group idenifier
            arrSqlpGroupHierarchyUpdate[0] = new SqlParameter(paramGroupID, SqlDbType.Int);
            arrSqlpGroupHierarchyUpdate[0].Direction = ParameterDirection.Input;
            arrSqlpGroupHierarchyUpdate[0].Value = iGroupID;
            //parent group identifier
            arrSqlpGroupHierarchyUpdate[1] = new SqlParameter(paramParentGroupID, SqlDbType.Int);
            arrSqlpGroupHierarchyUpdate[1].Direction = ParameterDirection.Input;
            arrSqlpGroupHierarchyUpdate[1].Value = iParentGroupID;
            //adding the parameters
            dataAccessHelper.AddParameters(arrSqlpGroupHierarchyUpdate);
            return dataAccessHelper.ExecuteNonQuery(SlnGroupHierarchyUpdate, CommandType.StoredProcedure);
        }//UpdateGroupHierarchy()

        /// <summary>
        /// Updates the units hierarchy structures - on move drang & drop
        /// </summary>
        /// <param name="iModelActionID"></param>
        /// <param name="iParentGroupID"></param>
        /// <returns></returns>
        public int UpdateGroupActionHierarchy(int iModelActionID, int iParentGroupID)
        {
            // This moves one model action, not a group, under the given parent group.
            SqlParameter[] arrSqlpModelUnitHierarchyUpdate = new SqlParameter[2];
            //model unit identirfier
            arrSqlpModelUnitHierarchyUpdate[0] = new SqlParameter(paramModelActionID, SqlDbType.Int);
            arrSqlpModelUnitHierarchyUpdate[0].Direction = ParameterDirection.Input;
            arrSqlpModelUnitHierarchyUpdate[0].Value = iModelActionID;
            //parent group idneitfier
            arrSqlpModelUnitHierarchyUpdate[1] = new SqlParameter(paramParentGroupID, SqlDbType.Int);
            arrSqlpModelUnitHierarchyUpdate[1].Direction = ParameterDirection.Input;
            arrSqlpModelUnitHierarchyUpdate[1].Value = iParentGroupID;
            //adding the parameters
            dataAccessHelper.AddParameters(arrSqlpModelUnitHierarchyUpdate);            
            return dataAccessHelper.ExecuteNonQuery(SlnGroupActionHierarchyUpdate, CommandType.StoredProcedure);
        }//UpdateGroupActionHierarchy()

        /// <summary>
        /// Gets on cascade deleting group model units for the selected group & its branches
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <returns></returns>
        public DataSet GetGroupDeleteHierarchy(int iGroupID)
        {
            // The catch block only rethrows the exception.
            try
            {//group identifier
                SqlParameter[] sqlpGroupDelete = new SqlParameter[1];
                sqlpGroupDelete[0] = new SqlParameter(paramGroupID, SqlDbType.Int);
                sqlpGroupDelete[0].Direction = ParameterDirection.Input;
                sqlpGroupDelete[0].IsNullable = false;
                sqlpGroupDelete[0].Value = iGroupID;
                //adding the identifier
                dataAccessHelper.AddParameters(sqlpGroupDelete);
                //executing the stored procedure
                DataSet dsDataSet = dataAccessHelper.ExecuteDataSet(slnGetGroupDeleteHierarchy,
                    CommandType.StoredProcedure);
                //returning the result dataset
                return dsDataSet;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }//GetGroupDeleteHierarchy()

        /// <summary>
        /// Deletes the given the model unit
        /// </summary>
        /// <param name="iActionID"></param>
        /// <returns></returns>
        public int DeleteModelAction(int iActionID)
        {
            // The procedure parameter is @ActionID, not @ModelActionID, even though callers pass a
            // model action identifier.
            SqlParameter sqlpActionID = new SqlParameter(paramActionID, SqlDbType.Int);
            sqlpActionID.Direction = ParameterDirection.Input;
            sqlpActionID.IsNullable = false;
            sqlpActionID.Value = iActionID;
            dataAccessHelper.AddParameter(sqlpActionID);
            return dataAccessHelper.ExecuteNonQuery(SlnActionDelete, CommandType.StoredProcedure);
        }//DeleteModelAction()

        /// <summary>
        /// Deletes model actions and groups;
        /// first deletes the model actions, then deletes the group
        /// </summary>
        /// <param name="iGroupID"></param>
        public void DeleteGroupWithActions(int iGroupID)
        {
            //gets the delete hierarchy
            DataSet dsGroupDeleteHierarchy = GetGroupDeleteHierarchy(iGroupID);
            //if result dataset is not empty
            if(dsGroupDeleteHierarchy != null && dsGroupDeleteHierarchy.Tables.Count > 0)
            {
                // The actions are deleted one by one before the group, so a failure partway
                // through leaves earlier actions deleted and the group still present.
                try
                {
                    // The hierarchy result must contain a ModelActionID column for every row.
                    int iModelActionID = 0;
                    //loop all results
                    foreach(DataRow dtrGroupsModelUnits in dsGroupDeleteHierarchy.Tables[0].Rows)
                    {
                        // Convert.ToInt32 accepts any numeric column type, but a DBNull value
                        // throws an exception.
                        iModelActionID = Convert.ToInt32(dtrGroupsModelUnits["ModelActionID"]);
                        //deletes the model unit
                        DeleteModelAction(iModelActionID);
                    }//end loop
                    //deletes the group
                    DeleteGroup(iGroupID);
                }
                catch (Exception ex)
                {
                     throw ex;
                }
            }
        }//DeleteGroupWithActions()

        /// <summary>
        /// Copies the given group identifier with is children 
        /// to the selected parent group
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <param name="iParentModelActionID"></param>
        /// <returns></returns>
        public int CopyGroup(int iGroupID, int iParentModelActionID)
        {
            // The new group's identifier is read back from index 2 after the procedure runs.
            SqlParameter[] arrSqlpCopyGroup = new SqlParameter[3];
            //group identifier
            arrSqlpCopyGroup[0] = new SqlParameter(paramGroupID, SqlDbType.Int);
            arrSqlpCopyGroup[0].Direction = ParameterDirection.Input;
            arrSqlpCopyGroup[0].Value = iGroupID;
            //parent model action id
            arrSqlpCopyGroup[1] = new SqlParameter(paramParentModelActionID, SqlDbType.Int);
            arrSqlpCopyGroup[1].Direction = ParameterDirection.Input;
            arrSqlpCopyGroup[1].Value = iParentModelActionID;
            //out parameter for returning new group id
            arrSqlpCopyGroup[2] = new SqlParameter(paramOutGroupID, SqlDbType.Int);
            // The output slot starts out holding the source group identifier, so the value read
            // back is whatever the procedure leaves in it.
            arrSqlpCopyGroup[2].Direction = ParameterDirection.InputOutput;
            arrSqlpCopyGroup[2].IsNullable = true;
            // A direct cast is used on return, so the procedure must leave a non-null int in this
            // parameter.
            arrSqlpCopyGroup[2].Value = iGroupID;
            //adding the parameter and their values
            dataAccessHelper.AddParameters(arrSqlpCopyGroup);
            //executing the stored procedure
            dataAccessHelper.ExecuteNonQuery(slnGroupCopy, CommandType.StoredProcedure); 
            //returning the resulting group identifier
            return (int)arrSqlpCopyGroup[2].Value;
        }
        #endregion // GroupDAL Methods

    }//DALGroups
}//Insight.DataAccessLayer
